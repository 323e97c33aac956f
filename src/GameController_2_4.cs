/*
 * Sequences the stage through MasterController: Start may wake retry mode and runs the scene start
 * effect, whose callback starts retry or the opening text. showStartBoard shows the UI, and after
 * 60 playing frames startGame hides it, resumes the timer, plays game BGM and tells the player to
 * hide its start window. Only after that does each tap toggle mouseDown and send changeVec.
 * gameOver pauses the timer and reports to MasterController 30 playing frames later.
 */
using UnityEngine;
using System.Collections;

public class GameController_2_4 : SingletonMonoBehaviour<GameController_2_4> {

	public bool mouseDown;
	int stateCnt;
	int counter;
	GameObject player;
	GameObject startPos;
	GameObject goalPos;
	public bool isShowingStartWindow = true;

	void Start() {

		player = GameObject.FindWithTag("Player");
		startPos = GameObject.FindWithTag("start");
		goalPos = GameObject.FindWithTag("goal");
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
		
		// StartCoroutine with a string resolves showTime at run time, so renaming the method is
		// not caught by the compiler.
		StartCoroutine("showTime", 60);
		

	}
	
	public void gameOver(){
		

		SingletonMonoBehaviour<TimerController>.Instance.pause();

		StartCoroutine("gameoverDelay", 30);		
	}
	
	IEnumerator gameoverDelay(int numberOfFrames){
		
		while (numberOfFrames > 0)
		{
			
			// Frames only count while playing, so 30 frames with 10 paused ones take 40.
			if(SingletonMonoBehaviour<MasterController>.Instance.isPlaying)numberOfFrames--;
			yield return null;
			
		}
		
		SingletonMonoBehaviour<MasterController>.Instance.gameOver();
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
		
		player.SendMessage("hideStartWindow");
	}

	void setPlayer(bool b){

		// SendMessage requires a receiver, and Unity logs an error if the player has no changeVec
		// method.
		player.SendMessage("changeVec");

	}

	public void finishGame(){

	}

	void Update () {
	
		if( SingletonMonoBehaviour<MasterController>.Instance.isPlaying && 
            !SingletonMonoBehaviour<GameController_2_4>.Instance.isShowingStartWindow ){
			if (Input.GetMouseButtonDown(0)) {
				SingletonMonoBehaviour<MasterController>.Instance.tapCount();
				mouseDown = !mouseDown;
				setPlayer(mouseDown); 
			}
		}

	}
	
}
