/*
 * Runs a timing minigame. A wanted type from 1 to 3 is shown, the touch missile cycles through
 * types, and a click while both match scores. wait empties the touch missile for changingCountMax
 * frames and then calls touchOne, which shows a type for waitingCount frames. Update counts those
 * frames down and restarts wait. choose judges each click: a match lifts a missile, fills the bar
 * and speeds up both timers; a wrong click while the touch missile is empty only pauses clicks;
 * any other miss ends the game. The bar reaching full clears the stage.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameController_3_2 : SingletonMonoBehaviour<GameController_3_2>
{
	public GameObject world;
	private GameObject player;
	private GameObject startPos;
	private GameObject goalPos;
	public bool mouseDown;
	private PlayerManager_3_2 playerScript;
	private int tapCnt;
	/// <summary>
	/// True while the touch missile is empty. It stops Update's countdown and turns a wrong click
	/// into a short pause instead of a loss.
	/// </summary>
	bool waiting = true;
	bool isOver;
	
	GameObject missile_want;
	GameObject missile_touch;
	GameObject missile_lift;
	Missile_3_2 missile_want_anim;
	Missile_3_2 missile_touch_anim;
	Missile_3_2 missile_lift_anim;
	Human_3_2 human_left;
	Human_3_2 human_right;
	Human_3_2 human_back;
	GameObject hukidashi;
	
	int wantType;
	int chooseType;
	bool isClickable;
	
	/// <summary>
	/// waitingCount is the number of frames the current touch type stays up. The two maxima shrink
	/// by 7 and 5 after each match: after six matches they are 18 and 30.
	/// </summary>
	int waitingCount;
	int waitingCountMax = 60;
	int changingCountMax = 60;

	// SCROLL BAR
	public GameObject scrollBar;
	UISlider slider;
	float point;
	
	/// <summary>
	/// Seven fixed ten-step sequences of touch types. getRandomPattern picks one at random and
	/// walks it in order.
	/// </summary>
	int[] randomArray1 = { 2, 3, 1, 2, 3, 1, 2, 2, 1, 3 };
	int[] randomArray2 = { 3, 3, 2, 1, 2, 3, 1, 3, 3, 2 };
	int[] randomArray3 = { 1, 2, 3, 1, 2, 3, 2, 1, 2, 3 };
	int[] randomArray4 = { 3, 2, 1, 3, 3, 2, 3, 1, 2, 3 };
	int[] randomArray5 = { 1, 1, 2, 1, 1, 3, 1, 3, 2, 2 };
	int[] randomArray6 = { 2, 3, 2, 1, 3, 2, 3, 1, 2, 1 };
	int[] randomArray7 = { 3, 1, 3, 1, 2, 3, 2, 3, 1, 1 };
	int[] a = new int[10];
	int currentArrayNo;
	/// <summary>
	/// Starting at 10 makes the first getRandomPattern call pick an array before it indexes one.
	/// </summary>
	int currentNo = 10;
	
	public bool isShowingStartWindow = true;
	
	void Start () {
		player = GameObject.FindWithTag("Player");
		startPos = GameObject.FindWithTag("start");
		goalPos = GameObject.FindWithTag("goal");
		playerScript = player.GetComponent<PlayerManager_3_2>();
		// initialize
		missile_want = world.transform.FindChild("3-2_missile_want").gameObject;
		missile_touch = world.transform.FindChild("3-2_missile_touch").gameObject;
		missile_lift = world.transform.FindChild("3-2_missile_lift").gameObject;
		missile_want_anim = missile_want.GetComponent<Missile_3_2>();
		missile_touch_anim = missile_touch.GetComponent<Missile_3_2>();
		missile_lift_anim = missile_lift.GetComponent<Missile_3_2>();
		human_left = world.transform.FindChild("3-2_human_left").gameObject.GetComponent<Human_3_2>();
		human_right = world.transform.FindChild("3-2_human_right").gameObject.GetComponent<Human_3_2>();
		human_back = world.transform.FindChild("3-2_human_back").gameObject.GetComponent<Human_3_2>();
		human_left.normal();
		human_right.normal();
		human_back.normal();
		hukidashi = world.transform.FindChild("3-2_fukidashi").gameObject;
		
		// scene starting
		slider = scrollBar.GetComponent<UISlider>();
		
		// The retry state is set before the start effect runs. onFinishStartEffect then chooses
		// between retry mode and the opening text.
		if(TempData.retryFlag) {
			MasterController.Instance.awakeRetryMode();
		}
		SceneEffect.startEffect(onFinishStartEffect);


		BGMManager.Instance.PlayBGM("");

	}
	public void onFinishStartEffect() {
		if(TempData.retryFlag) {
			MasterController.Instance.startRetryMode();
		} else {
			MasterController.Instance.startOpeningText();
		}
	}
	/// <summary>
	/// Counts down only the frames where play is running, so paused frames do not shorten the
	/// delay.
	/// </summary>
	IEnumerator showTime(int numberOfFrames){
		while(numberOfFrames > 0){
			if(MasterController.Instance.isPlaying){
				numberOfFrames--;
			}
			yield return null;
		}
		startGame();
	}
	public void startGame(){

		MasterController.Instance.hideUI();
		TimerController.Instance.resume();
		BGMManager.Instance.PlayBGM("gameBGM");
		isShowingStartWindow = false;
		// wait sets up the empty gap before the first touch type, while wantOne shows the wanted
		// type 0.2 s later.
		StartCoroutine("wait");
		wantOne();
	}
	void setPlayer(){
	}
	public void finishGame(){
	}
	
	public void gameClear(){
		// isOver makes clear and game over each fire at most once. The result reaches
		// MasterController 1 s after the timer pauses.
		if(isOver || !MasterController.Instance.isPlaying) return;
		isOver = true;
		TimerController.Instance.pause();
		Invoke("gameClearDelay",1f);
	}
	void gameClearDelay(){
		MasterController.Instance.gameClear();
	}
	
	public void gameOver(){
		if(isOver || !MasterController.Instance.isPlaying) return;
		isOver = true;
		TimerController.Instance.pause();
		Invoke("gameOverDelay",1f);
	}
	void gameOverDelay(){
		MasterController.Instance.gameOver();
	}
	
	// Debug
	void debugText(string str){
	}
	
	public void showFukidashi(){
		hukidashi.SetActive(true);
	}
	public void hideFukidashi(){
		hukidashi.SetActive(false);
	}

	public void wantOne(){
		human_left.normal();
		showFukidashi();
		Invoke("wantOneDelay",0.2f);
	}
	void wantOneDelay(){
		// The integer Range excludes its maximum, so the result is 1, 2 or 3.
		wantType = Random.Range(1,4);
		missile_want_anim.setType(wantType);
		isClickable = true;
	}
	public void touchOne(){
		// On a match, half the time the display window is halved, for example from 60 to 30
		// frames. This makes matching types shorter to catch.
		chooseType = getRandomPattern();
		waitingCount = waitingCountMax;
		if(chooseType==wantType){
			float v = Random.Range(0f,1f);
			if(v < 0.5f){
				waitingCount = waitingCountMax / 2;
			}
		}
		// Clearing waiting starts the countdown in Update.
		waiting = false;
		missile_touch_anim.setType(chooseType);
		human_right.pickup();
	}
	/// <summary>
	/// Waits 60 frames, which stop counting once the game is over, then shows the lifted missile
	/// for 0.4 s.
	/// </summary>
	IEnumerator liftOne(int no){
		int numberOfFrames = 60;
		
		while(numberOfFrames > 0){
			if(!isOver){
				numberOfFrames--;
			}
			yield return null;
		}
		human_back.good();
		missile_lift_anim.setType(no);
		Invoke("liftOneDelay",0.4f);
	}
	void liftOneDelay(){
		human_back.normal();
		missile_lift_anim.setType(0);
	}
	
	public void choose(){
		isClickable = false;
		// The type is read from the touch missile, so the judgement follows what is on screen.
		chooseType = missile_touch_anim.getType();
		if(wantType==chooseType){
			waiting = true;
			human_left.good();
			human_right.good();
			StartCoroutine("liftOne",wantType);
			Invoke("goodDelay",1.0f);
			// Zeroing both types makes goodDelay reset both missile displays to type 0.
			wantType = 0;
			chooseType = 0;
			waitingCountMax -= 7;
			changingCountMax -= 5;
		}else if(waiting){
			human_left.bad();
			Invoke("humanLeftNormal",0.5f);
		}else{
			human_left.bad();
			human_right.bad();
			human_back.bad();
			wantType = 0;
			chooseType = 0;
			gameOver();
			
		}
		SEManager.Instance.PlaySE("se_za");
	}
	
	void humanLeftNormal(){
		human_left.normal();
		isClickable = true;
	}
	/// <summary>
	/// After a match: goodDelay runs 1 s later, then setBar 0.3 s after that, then nextAction 0.5 s
	/// after goodDelay.
	/// </summary>
	void goodDelay(){
		Invoke("setBar",0.3f);
		missile_want_anim.setType(wantType);
		missile_touch_anim.setType(chooseType);
		hideFukidashi();
		human_right.normal();
		human_left.normal();
		SEManager.Instance.PlaySE("se_kaihuku1");
		Invoke("nextAction",0.5f);
	}
	void nextAction(){

		// Once the game is over, no new round starts.
		if(!isOver){
			wantOne();
			StartCoroutine("wait");
		}
	}
	
	IEnumerator wait(){
		int numberOfFrames = changingCountMax;
		
		human_right.normal();
		
		chooseType = 0;
		missile_touch_anim.setType(chooseType);
		waiting = true;
		
		while(numberOfFrames > 0){
			if(!isOver){
				numberOfFrames--;
			}
			yield return null;
		}
		touchOne();
	}
	
	/// <summary>
	/// Each match adds 0.15. The seventh match gives 1.05, which is capped to 1 and clears the
	/// game.
	/// </summary>
	void setBar(){
		point += 0.15f;
		if(point > 1) {
			point = 1;
			gameClear();
		}
		slider.value = point;
	}
	
	/// <summary>
	/// Example: currentNo 9 becomes 10, which is above 9, so a new array is picked from 1 to 7 and
	/// index 0 is returned.
	/// </summary>
	int getRandomPattern(){
		currentNo++;
		
		if(currentNo > 9){
			currentArrayNo = Random.Range (1, 8);
			currentNo = 0;
		}
		
		return getArray()[currentNo];
	}
	/// <summary>
	/// Points a at the chosen sequence. Any other number returns whatever a held before.
	/// </summary>
	int[] getArray(){
		if(currentArrayNo == 1) {
			a = randomArray1;
		} else if(currentArrayNo == 2) {
			a = randomArray2;
		} else if(currentArrayNo == 3) {
			a = randomArray3;
		} else if(currentArrayNo == 4) {
			a = randomArray4;
		} else if(currentArrayNo == 5) {
			a = randomArray5;
		} else if(currentArrayNo == 6) {
			a = randomArray6;
		} else if(currentArrayNo == 7) {
			a = randomArray7;
		}
		return a;
	}
	
	
	/// <summary>
	/// Clicks count only while isClickable is set. The countdown runs only while waiting is false.
	/// </summary>
	void Update () {
		if(MasterController.Instance.isPlaying && !isShowingStartWindow && !isOver){
			if(Input.GetMouseButtonDown(0) && isClickable){
				choose();
			}
			if(!waiting && !isOver){
				waitingCount --;
				// StartCoroutine runs wait up to its first yield straight away, so waiting is
				// already true again before the next frame and the count cannot go below zero.
				if(waitingCount==0){
					StartCoroutine("wait");
				}
			}
		}
	}
}
