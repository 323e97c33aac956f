/*
 * Drives one in-game round from the UI side. On wake it finds the named panels under "UI Root",
 * caches them and switches the intro ones on. startGame messages the object tagged GameController,
 * and gameOver, gameOverTime and gameClear stop play and show the matching result window. Pause
 * and resume work through the global time scale, scene changes go through SceneEffect, tap counts
 * live in TempData, and Update keeps a one-second FPS average.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// お祭りゲーム用コントローラー
/// </summary>
public class MasterController : SingletonMonoBehaviour<MasterController> {

	// public vars
	public bool isPlaying = true; // プレイ中かどうか
	public bool isPause = false;
	/// <summary>
	/// Overwritten in Awake with the Panel/Bg child, so an inspector value does not survive; hideUI
	/// and showUI toggle it.
	/// </summary>
	public GameObject bg;

	// private vars
	float m_updateInterval = 1f;
	private GameObject gameStartWindow;
	private GameObject gameClearWindow;
	private GameObject gameOverWindow;
	private GameObject typeWriterInGame;
	private GameObject gameStoryTextPanel;
	private GameObject gameInfoPanel;
	private GameObject timerWindow;
	private bool showDebug = false;
	private GameObject gamecontroller;
	private GameObject sceneEffect;

	private float[] dist;


	void Awake(){
		// GameObject.Find matches only active objects, so UI Root must be active here; every
		// FindChild path below must exist or the .gameObject access throws.
		GameObject panel = GameObject.Find ("UI Root");
		panel.transform.FindChild
		 ("SceneEffectBlack").gameObject.SetActive (true);
		gameStoryTextPanel = panel.transform.FindChild
			("GameStoryTextPanel").gameObject;
		gameStoryTextPanel.SetActive (true);
		gameStoryTextPanel.SendMessage ("kouhoukanStart");
		panel.transform.FindChild
		 ("Panel").gameObject.SetActive (true);
		gameStartWindow=panel.transform.FindChild ("Panel/GameStartWindow").gameObject;
		gameClearWindow=panel.transform.FindChild ("Panel/GameClearWindow").gameObject;
		gameOverWindow=panel.transform.FindChild ("Panel/GameOverWindow").gameObject;
		typeWriterInGame=gameStoryTextPanel.transform.FindChild ("TextLabel").gameObject;
		timerWindow=panel.transform.FindChild ("Panel/TimerWindow").gameObject;
		timerWindow.SendMessage ("setFrameOut");
		gameInfoPanel=panel.transform.FindChild ("Panel/StageInfoPanel").gameObject;
		gameInfoPanel.SendMessage("setCenter");

		sceneEffect = panel.transform.FindChild ("SceneEffectBlack").gameObject;
		bg = panel.transform.Find ("Panel/Bg").gameObject;

		// Clears the shared tap counter so each round counts from zero.
		tapReset ();
		print (TempData.storyNo + "_" + TempData.stageNo);
	}

	// Use this for initialization
	void Start () {
		Application.targetFrameRate = 60;
		// Found in Start, not Awake; startGame sends its message to this object, so the scene
		// needs an object with this tag.
		gamecontroller=GameObject.FindWithTag("GameController");
		print (gamecontroller);
		isPlaying = true;
		isPause = false;
		m_timeUntilNextInterval = m_updateInterval;
	}


	public void startGame(){
		gamecontroller.SendMessage ("startGame");
	}

	public void showStartLabel(){
	}

	public void hideUI(){
		bg.SetActive (false);
	}
	public void showUI(){
		bg.SetActive (true);
	}

	public void debugText(string str){
	}

	public void gameOver(){
		isPlaying = false;
		showUI ();
		showGameOverWindow ();
	}
	public void gameOverTime(){
		isPlaying = false;
		// Started by method name so the frame count can be passed; the window appears after 60
		// frames, about one second at the 60 fps target set in Start.
		StartCoroutine ("gameoverDelay",60);
	}

	private IEnumerator gameoverDelay(int numberOfFrames){
		// Counts frames, not seconds: yield null resumes once per frame even while Time.timeScale
		// is 0.
		while (numberOfFrames > 0) {
			numberOfFrames--;
			yield return null;
		}
		showUI ();
		showGameOverWindow ();
	}

	public void gameClear(){
		isPlaying = false;
		showUI ();
		showGameClearWindow ();

		print ("M" + TempData.storyNo + "_S" + TempData.stageNo + GoogleAnalyticsKey.CLEAR);
		if (GoogleAnalyticsController.Instance != null) {
			// For storyNo 2 and stageNo 3 the view name is "M2_S3clear"; the null check skips
			// tracking when no analytics controller is in the scene.
			GoogleAnalyticsController.Instance.TrackView ("M" + TempData.storyNo +"_S"+TempData.stageNo+ GoogleAnalyticsKey.CLEAR);
		}
	}

	public void showClearWindow(){
		showUI ();
		showGameClearWindow ();
	}

	public void startOpeningText(){
		typeWriterInGame.SendMessage ("startOpeningText");
	}

	public void startEndingText(){
		// Reactivated first, since awakeRetryMode hides this panel.
		gameStoryTextPanel.SetActive (true);
		gameStoryTextPanel.SendMessage ("kouhoukanClear");
		typeWriterInGame.SendMessage ("startEndingText");
		gameClearWindow.SendMessage ("showLinkBtn");
	}

	public void hideGameStoryTextPanel(){
		gameStoryTextPanel.SetActive (false);
	}

	public void finishGame(){
		//動きをとめる
		isPlaying = false;
	}

	public void pause(){
		isPause = true;
		// A timeScale of 0 stops scaled time, so anything driven by Time.deltaTime freezes until
		// resume sets it back to 1.
		Time.timeScale = 0;
	}

	public void resume(){
		isPause = false;
		Time.timeScale = 1;
	}

	public void showGameStartWindow() {
		gameStartWindow.SetActive (true);
	}

	public void hideGameStartWindow() {
		gameStartWindow.SetActive (false);
	}

	public void showGameClearWindow() {
		gameClearWindow.SetActive (true);
	}

	public void hideGameClearWindow() {
		gameClearWindow.SetActive (false);
	}

	public void showGameOverWindow() {
		gameOverWindow.SetActive (true);
	}

	public void hideGameOverWindow() {
		gameOverWindow.SetActive (false);
	}

	public void awakeRetryMode(){
		// Retry mode skips the story text and start button; startRetryMode then shows the start
		// window and runs its countdown.
		sceneEffect.transform.localPosition = new Vector3 (0, 0, -20);
		gameInfoPanel.SendMessage("setLeft");
		timerWindow.SendMessage("setFrameIn");
		hideUI ();
		hideGameStoryTextPanel ();
		gameStartWindow.SendMessage ("hideStartBtn");
		gameStartWindow.SendMessage ("hideGuest");
	}
	public void startRetryMode(){
		showGameStartWindow ();
		gameStartWindow.SendMessage ("StartCountDownAnimation");
	}


	public void gotoReplayStage(){
		SceneEffect.endEffect("replay");
	}
	public void gotoStartStage(){
		// The scene key follows how the player entered: story selection or stage selection.
		if (TempData.stageSelectMode == TempData.SELECT_MODE_STORY) {
			SceneEffect.endEffect ("game_select_story");
		}else {
			SceneEffect.endEffect ("game_select_stage");
		}
	}
	public void gotoNextStage(){
		SceneEffect.endEffect("next");
	}
	public void gotoDemoStage(){
		SceneEffect.endEffect("demo");
	}



	public void tapReset(){
		// TempData.tapCount is static shared state, so resets and increments here are seen by
		// every other reader.
		TempData.tapCount = 0;
	}

	public void tapCount(){
		TempData.tapCount += 1;
	}


	// Update is called once per frame
	void Update () {

		m_timeUntilNextInterval -= Time.deltaTime;
		// Adds this frame's rate times the time scale; at a steady 1/60 s per frame and timeScale
		// 1, each frame adds 60.
		m_accumulated += Time.timeScale/Time.deltaTime;
		++m_numFrames;
		
		showFPS ();

	}

	//calc FPS
	float m_timeUntilNextInterval;
	float m_accumulated = 0; // FPS accumulated over the interval
	int m_numFrames = 0; // Frames drawn over the interval
	public void showFPS(){
		if( m_timeUntilNextInterval <= 0.0f )
		{
			// Averages the per-frame rates: 60 frames each adding 60 give 3600 / 60 = 60.00 FPS.
			float fps = m_accumulated / m_numFrames;
			string fpsText = string.Format( "FPS: {0:F2}", fps );
			if( showDebug ) debugText( fpsText );
			
			// Counters reset so each window averages only its own frames.
			m_timeUntilNextInterval = m_updateInterval;
			m_accumulated = 0.0f;
			m_numFrames = 0;
		}
	}

	void OnGUI(){
	}
}
