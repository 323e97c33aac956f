/*
 * Runs the stage. On start it finds the tagged objects and hides one randomly chosen lastBalls
 * entry. It then plays the scene effect, whose callback starts either retry mode or the opening
 * text. startGame clears isShowingStartWindow, which the ball and player scripts also check before
 * moving. After that, each tap sends "move" to the player to switch lanes. gameOver and gameClear
 * pause the timer, notify objects and wait a count of playing frames before reporting to
 * MasterController.
 */
using UnityEngine;
using System.Collections;

public class GameController_4_4 : SingletonMonoBehaviour<GameController_4_4>{
	public GameObject world;
	GameObject player;
	GameObject startPos,goalPos;
	public bool mouseDown = false;
	private int attackIntervalMax = 30;
	public bool isShowingStartWindow = true;
	public GameObject warning;
	private Vector3 windowPos;
	private bool isOver = false;
	public GameObject[] lastBalls;

	GameObject ballContainer;

	// Use this for initialization
	void Start () {
		player = GameObject.FindWithTag("Player");
		startPos = GameObject.FindWithTag("start");
		goalPos = GameObject.FindWithTag("goal");

		windowPos = Camera.main.ScreenToWorldPoint(Camera.main.gameObject.transform.position);

		ballContainer = world.transform.FindChild("BallContainer").gameObject;

		// The integer Random.Range excludes its upper bound, so with 3 entries r is 0, 1 or 2.
		// lastBalls needs at least one entry.
		int r = Random.Range(0,lastBalls.Length);
		lastBalls[r].SetActive(false);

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

	/// <summary>
	/// Only frames where isPlaying is true are counted, so a pause lengthens the wait. After
	/// numberOfFrames playing frames, startGame runs.
	/// </summary>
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
	}

	private void setPlayer(){
		player.SendMessage("move");
		SEManager.Instance.PlaySE("se_za");	// 4-4
	}

	public void gameOver(){
		isOver = true;
		player.SendMessage("gameOver");
		TimerController.Instance.pause();
		GameObject[] balls = GameObject.FindGameObjectsWithTag("enemy");
		for(int i=0;i<balls.Length;i++){
			balls[i].SendMessage("gameOver");
		}

		// The string overload starts gameoverDelay with 30 as its argument. That is 30 playing
		// frames before MasterController.gameOver.
		StartCoroutine("gameoverDelay", 30);
	}

	public void gameClear(){
		TimerController.Instance.pause();
		player.SendMessage("gameClear");
		StartCoroutine("gameclearDelay", 140);
	}

	private void remove(){
		foreach(Transform tran in world.transform){
			// Objects are matched by clone name, so only direct children of world named exactly
			// "FallingBall(Clone)" are destroyed.
			if(tran.gameObject.name == "FallingBall(Clone)"){
				Destroy(tran.gameObject);
			}
		}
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

	IEnumerator gameclearDelay(int numberOfFrames){
		isOver = true;
		while(numberOfFrames>0){
			if(MasterController.Instance.isPlaying){
				numberOfFrames--;
			}
			
			yield return null;
		}
		
		MasterController.Instance.gameClear();
	}

	// Update is called once per frame
	void Update () {
		// gameOver and both delay coroutines set isOver, which stops further taps from reaching
		// the player.
		if(!isOver && MasterController.Instance.isPlaying && !isShowingStartWindow){
			if(Input.GetMouseButtonDown(0)){
				MasterController.Instance.tapCount();
				setPlayer();
			}
		}
	}

	void OnDestroy() {
	}
}
