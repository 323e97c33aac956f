/*
 * Runs the shooting stage through MasterController. Start caches the player and may wake retry
 * mode before the scene start effect, whose callback begins retry or the opening text.
 * showStartBoard shows the UI, and after 60 playing frames startGame hides it, resumes the timer,
 * plays game BGM and clears isShowingStartWindow, which PlayerManager_2_5 checks before accepting
 * taps. gameOver and gameClear forward the event to the player by message, and game over reaches
 * MasterController 60 playing frames later.
 */
using UnityEngine;
using System.Collections;
using System;

public class GameController_2_5 : SingletonMonoBehaviour<GameController_2_5> {

	public GameObject world;
	GameObject player;

	GameObject startPos;
	GameObject goalPos;

	GameObject neko;
	public GameObject bullet;
	public GameObject battery;
	public GameObject launchPos;
	public float power = 90;
	float batteryEuler = 5;

	public bool mouseDown;
	public bool alreadyHit;
	public bool useBattery;
	PlayerManager_2_5 playerScript;
	public bool isShowingStartWindow = true;

	void Start() {
				
		player = GameObject.FindWithTag("Player");
		startPos = GameObject.FindWithTag("start");
		goalPos = GameObject.FindWithTag("goal");
		playerScript = player.GetComponent<PlayerManager_2_5>();
		
		if(TempData.retryFlag) SingletonMonoBehaviour<MasterController>.Instance.awakeRetryMode();
		
		SceneEffect.startEffect(onFinishStartEffect);
		
		SingletonBGMBehaviour<BGMManager>.Instance.PlayBGM(string.Empty);
		
	}
	
	public void onFinishStartEffect(){
		if(TempData.retryFlag) SingletonMonoBehaviour<MasterController>.Instance.startRetryMode();
		else SingletonMonoBehaviour<MasterController>.Instance.startOpeningText();
	}
	
	public void startEndingText(){
		SingletonMonoBehaviour<MasterController>.Instance.startEndingText();
	}
	
	public void showStartBoard(){
		
		
		SingletonMonoBehaviour<MasterController>.Instance.showUI();
		
		SingletonMonoBehaviour<MasterController>.Instance.showStartLabel();
		
		// The countdown in showTime only advances while MasterController reports play, so pausing
		// stretches the wait.
		StartCoroutine("showTime", 60);
		
		
	}

	IEnumerator showTime(int numberOfFrames){
		while (numberOfFrames > 0)
		{
			
			if(SingletonMonoBehaviour<MasterController>.Instance.isPlaying)numberOfFrames--;
			yield return null;
			
		}
		
		startGame();
	}
	
	public void startGame(){
		
		SingletonMonoBehaviour<MasterController>.Instance.hideUI();
		
		SingletonMonoBehaviour<TimerController>.Instance.resume();
		
		SingletonBGMBehaviour<BGMManager>.Instance.PlayBGM("gameBGM");
		
		isShowingStartWindow = false;
		
	}
	
	
	void setPlayer(){
		
		// SendMessage needs the player to have an action method, or Unity logs an error.
		player.SendMessage("action");

	}
	
	public void finishGame(){
		
				// Only the player is notified here; MasterController is left untouched.
				player.SendMessage("gameClear");
		
	}
	
	
	
	public void gameClear(){
		
		// MasterController is told first, and the player's gameClear then pauses the timer.
		SingletonMonoBehaviour<MasterController>.Instance.gameClear();
		
		player.SendMessage("gameClear");

	}
	
	public void gameOver(){
	
		player.SendMessage("gameOver");

		StartCoroutine("gameoverDelay", 60);

	}

	IEnumerator gameoverDelay(int numberOfFrames){
		
		while (numberOfFrames > 0)
		{
			
			if(SingletonMonoBehaviour<MasterController>.Instance.isPlaying)numberOfFrames--;
			yield return null;
			
		}
		
		SingletonMonoBehaviour<MasterController>.Instance.gameOver();
	}

	void debugText(string str) { 
		try
		{
					
		}
		catch (Exception exception) 
		{
			Debug.Log(exception.Message);
		}
	}
	
	
	// Update is called once per frame
	void Update () {
	
	}
	
}
