/*
 * Runs the pre-game start window. Awake finds its children, hides the start button and increments
 * the saved playCount for the current stage. StartCountDownAnimation hides the background and
 * story text, shows the countdown, moves the info and timer panels in and logs an analytics view.
 * The countdown's StartLabelAnimation message swaps to the start label, waits 60 frames, then
 * starts the game through MasterController and deactivates this window.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameStartWindow : MonoBehaviour {


	private GameObject startBtn;
	private GameObject startLabel;
	private GameObject countDown;
	private GameObject guest;
	public GameController_3_4 gc34;

	void Awake(){
		startBtn = base.transform.FindChild("Start Button").gameObject;
		startBtn.SetActive(false);
		startLabel = base.transform.FindChild("StartLabel").gameObject;
		countDown = base.transform.FindChild("CountDown").gameObject;
		guest = base.transform.FindChild("GuestObject").gameObject;
		// playCount rises as soon as the window wakes, and storyNo and stageNo are written into
		// the record as well.
		setStageInfo();
	}

	private void setStageInfo(){
		StageInfo stageInfo = SaveData.loadStageInfo(TempData.storyNo,TempData.stageNo);
		stageInfo.storyNo = TempData.storyNo;
		stageInfo.stageNo = TempData.stageNo;
		stageInfo.playCount++;
		SaveData.saveStageInfo(stageInfo);
	}

	public void StartCountDownAnimation(){
		GameObject bg = base.transform.parent.gameObject;
		bg.transform.FindChild("Bg").gameObject.SetActive(false);
		
		GameObject ui = GameObject.Find("UI Root");
		GameObject gameStoryTextPanel = ui.transform.FindChild("GameStoryTextPanel").gameObject;
		gameStoryTextPanel.SetActive(false);

		countDown.SetActive(true);
		startBtn.SetActive(false);
		GameObject gameInfoPanel = ui.transform.FindChild("Panel/StageInfoPanel").gameObject;
		gameInfoPanel.SendMessage("setLeft");
		
		GameObject timerWindow = ui.transform.FindChild("Panel/TimerWindow").gameObject;
		timerWindow.SendMessage("setFrameIn");

		// gc34 is optional and is called only when a GameController_3_4 is assigned.
		if(gc34!=null){
			gc34.setUI();
		}

		hideGuest();
		print("M" + TempData.storyNo + "_S" + TempData.stageNo + GoogleAnalyticsKey.START);
		if(SingletonMonoBehaviour<GoogleAnalyticsController>.Instance != null)
		{
			SingletonMonoBehaviour<GoogleAnalyticsController>.Instance.TrackView("M" + TempData.storyNo + "_S" + TempData.stageNo + GoogleAnalyticsKey.START);
		}
	}
	
	public void hideStartBtn()
	{
		startBtn.SetActive(false);
	}
	
	public void showGuest()
	{
		guest.SendMessage("showGuest");
	}
	
	public void hideGuest()
	{
		if(guest) guest.SetActive(false);
	}	
	
	public void StartLabelAnimation(){
		countDown.SetActive(false);
		startLabel.SetActive(true);
		// Started by name, with 60 as the number of frames showStartLabel waits before calling
		// StartGame.
		StartCoroutine("showStartLabel",60);
	}

	private IEnumerator showStartLabel(int numberOfFrames)
	{
		while (numberOfFrames > 0) {
			numberOfFrames--;
			yield return null;
		}

		StartGame();
	}

	/// <summary>
	/// Deactivating this object in Unity also stops its running coroutines.
	/// </summary>
	public void StartGame(){
		SingletonMonoBehaviour<MasterController>.Instance.startGame();
		gameObject.SetActive (false);
	}
	
	public void showStartBtn(){
		startBtn.SetActive(true);
		// Each call adds a new TweenAlpha that fades the button from 0 to 1 over 0.3 seconds.
		TweenAlpha ta = startBtn.AddComponent<TweenAlpha>();
		ta.from = 0f;
		ta.to = 1f;
		ta.duration = 0.3f;
		ta.Play();
	}

	void Update () {

	}
}
