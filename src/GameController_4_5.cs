/*
 * Counts eaten fish and clears the stage when the count reaches the player's FISH_NUM.
 * Fish_4_5.hit calls countUp for each fish eaten. Taps reach playerScript.action only after a
 * frame cooldown. gameOver switches the human's animation and reports to MasterController after 60
 * playing frames.
 */
using UnityEngine;
using System.Collections;

public class GameController_4_5 : SingletonMonoBehaviour<GameController_4_5>{
	public GameObject world;
	GameObject player;
	GameObject startPos,goalPos;
	public bool mouseDown = false;
	PlayerManager_4_5 playerScript;
	public bool isShowingStartWindow = true;
	int fishCnt = 0;
	bool isOver = false;

	int lightIntervalMax = 90;	// これフレーム後から操作がはいる
	int lightInterval = 0;

	public GameObject Human;
	Animator HumanAnimator;

	// Use this for initialization
	void Start () {
		player = GameObject.FindWithTag("Player");
		startPos = GameObject.FindWithTag("start");
		goalPos = GameObject.FindWithTag("goal");
		playerScript = player.GetComponent<PlayerManager_4_5>();

		HumanAnimator = Human.GetComponent<Animator>();

		if(TempData.retryFlag){
			MasterController.Instance.awakeRetryMode();
		}
		
		SceneEffect.startEffect(onFinishStartEffect);
		BGMManager.Instance.PlayBGM("");
		
  
}

	public void onFinishStartEffect(){
		
		if(TempData.retryFlag){
			MasterController.Instance.startRetryMode();
		}else{
			MasterController.Instance.startOpeningText();
		}
	}

	private IEnumerator showTime(int numberOfFrames){
		while(numberOfFrames>0){
			if(MasterController.Instance.isPlaying){
				numberOfFrames--;
			}
			
			yield return null;
		}
		
		startGame();
	}

	// メインゲーム開始
	public void startGame(){
		MasterController.Instance.hideUI();
		TimerController.Instance.resume();
		
		BGMManager.Instance.PlayBGM("gameBGM");
		isShowingStartWindow = false;
		
		player.SendMessage("startAnim");
	}

	private void setPlayer(){
	}

	public void finishGame(){
	}

	public void gameClear(){
		TimerController.Instance.pause();
		// Invoke waits 1 second of scaled time before MasterController.gameClear runs.
		Invoke("gameClearDelay",1f);
	}

	private void gameClearDelay(){
		MasterController.Instance.gameClear();
	}

	public void gameOver(){
		isOver = true;
		TimerController.Instance.pause();
		player.SendMessage("gameOver");

		HumanAnimator.SetInteger("no",1);
		
		StartCoroutine("gameoverDelay", 60);
	}

	void debugText(string str){
	}
	
	public void countUp(){
		fishCnt++;
		// The check is equality, so gameClear fires once, on the exact count. With FISH_NUM 5 it
		// fires on the fifth fish.
		if(fishCnt == playerScript.FISH_NUM){
			gameClear();
		}
		
		Debug.Log(playerScript.FISH_NUM +" ,  "+fishCnt);
	}

	IEnumerator gameoverDelay(int numberOfFrames){
		isOver = true;
		while(numberOfFrames>0){
			if(MasterController.Instance.isPlaying){
				numberOfFrames--;
			}
			
			yield return null;
		}
		
		MasterController.Instance.gameOver();
	}

	// Update is called once per frame
	void Update () {
		if( !isShowingStartWindow && MasterController.Instance.isPlaying && !isOver){
			// lightInterval rises every eligible frame and resets only on an accepted tap. So 90
			// frames must pass after start and after each action. Earlier taps are dropped, not
			// queued.
			lightInterval++;
			if(lightInterval >= lightIntervalMax){
				if(Input.GetMouseButtonDown(0)){
					MasterController.Instance.tapCount();
					playerScript.action();
					lightInterval = 0;
				}
			}
		}
	}
}
