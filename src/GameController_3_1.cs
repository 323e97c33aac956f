/*
 * Controls the duck stage. Start draws random timings, caches the player, hides the progress bar
 * and runs the retry-or-opening start sequence through MasterController. Ducks report through
 * getDuck: the third slides the world and player layer one second later, and the sixth clears the
 * game. gameClear and gameOver stop the player, pause the timer, set isOver and report to
 * MasterController after 60 playing frames, while startGame unlocks PlayerManager_3_1 via
 * setStartGameFlag.
 */
using UnityEngine;
using System.Collections;
using System;

public class GameController_3_1 : SingletonMonoBehaviour<GameController_3_1> {

	public GameObject world;
	GameObject player;

	GameObject startPos;
	GameObject goalPos;

	public bool mouseDown;
	public bool alreadyHit;

	int nekocounter;

	PlayerManager_3_1 playerScript;
	
	public GameObject progressBar;
	
	UISlider slider;
	
	float life;
	
	float intervalTime;
	
	
	bool isRendaring;
	int tempRendaCnt;
	
	int faceTime;
	int tailTime;
	
	int sleepTime;
	
	bool isOver;
	
	int getDuckNum;

	public GameObject ducks;
	
	public GameObject playerLayer;

	public bool isShowingStartWindow = true;

	// Use this for initialization
	void Start() {

		reset();


		player = GameObject.FindWithTag("Player");
		startPos = GameObject.FindWithTag("start");
		goalPos = GameObject.FindWithTag("goal");


		// progressBar must be assigned in the Inspector, and its UISlider is cached before the bar
		// is hidden.
		slider = progressBar.GetComponent<UISlider>();
		
		progressBar.SetActive(false);
		
		playerScript = player.GetComponent<PlayerManager_3_1>();
		
		if(TempData.retryFlag) SingletonMonoBehaviour<MasterController>.Instance.awakeRetryMode();
		
		SceneEffect.startEffect(onFinishStartEffect);
		
		SingletonBGMBehaviour<BGMManager>.Instance.PlayBGM(string.Empty);
		
	}
	
	public void onFinishStartEffect(){
		if(TempData.retryFlag) SingletonMonoBehaviour<MasterController>.Instance.startRetryMode();
		else SingletonMonoBehaviour<MasterController>.Instance.startOpeningText();
	}
	
	void  reset(){
		nekocounter = 0;

		// Chained draws keep face < tail < sleep, e.g. 150, then 150+20=170, then 170+110=280.
		// Integer Range excludes its max.
		faceTime = UnityEngine.Random.Range(120, 180);
				
		tailTime = faceTime + UnityEngine.Random.Range(15, 25);
				
		sleepTime = tailTime + UnityEngine.Random.Range(100, 130);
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
		
		Debug.Log("startGame");
		
		SingletonMonoBehaviour<MasterController>.Instance.hideUI();
		
		SingletonMonoBehaviour<TimerController>.Instance.resume();
		
		SingletonBGMBehaviour<BGMManager>.Instance.PlayBGM("gameBGM");
		
		isShowingStartWindow = false;

		playerScript.setStartGameFlag();
	}

	void setPlayer(){
		
	}
	
	public void getDuck(){
		
		Debug.Log("getDuck");
		
		getDuckNum++;
		
		// Exact matches fire each threshold once, and Duck_3_1's isOK keeps a duck from counting
		// twice. slideStage runs one second later via Invoke by name.
		if(getDuckNum == 3)Invoke ("slideStage", 1);
		else if(getDuckNum == 6)gameClear();
		
	}
	
	public void slideStage(){
		
		// The world moves in world space to -13.3 times its own x scale, so a scale of 0.5 gives
		// -6.65. The player layer moves in local space to 13.5, and both moves take one second.
		iTween.MoveTo (world,iTween.Hash("x", -13.3f * world.transform.localScale.x, "time", 1.0f, "easetype", iTween.EaseType.easeInOutCubic));
		
		iTween.MoveTo (playerLayer,iTween.Hash("x", 13.5f, "time", 1.0f, "easetype", iTween.EaseType.easeInOutCubic, "islocal",true));
		
		// Makes the player face and travel right after the slide.
		playerScript.slide();
	}
	
	
	
	public void finishGame(){

		player.SendMessage("gameClear");

	}

	public void gameClear(){
	
		playerScript.gameClear();

		SingletonMonoBehaviour<TimerController>.Instance.pause();
		
		StartCoroutine("gameclearDelay", 60);
	}

	IEnumerator gameclearDelay(int numberOfFrames){
		// StartCoroutine runs this synchronously up to the first yield, so isOver is set before
		// gameClear returns.
		isOver = true;
		
		while (numberOfFrames > 0)
		{
			
			if(SingletonMonoBehaviour<MasterController>.Instance.isPlaying)numberOfFrames--;
			yield return null;
			
		}
		
		SingletonMonoBehaviour<MasterController>.Instance.gameClear();
	}

	public void gameOver(){
		
		isOver = true;
		player.SendMessage("gameOver");
		SingletonMonoBehaviour<TimerController>.Instance.pause();
		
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
		
		if(!isShowingStartWindow && SingletonMonoBehaviour<MasterController>.Instance.isPlaying && ! isOver )
		{
		}
	}
}
