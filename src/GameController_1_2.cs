/*
 * Runs stage 1-2 as a singleton: after the scene start effect it opens retry mode or the opening
 * text, and showStartBoard waits 60 playing frames before startGame resumes the timer and music
 * and clears isShowingStartWindow. While playing, Update turns mouse press and release into pause
 * and resume messages to the Player-tagged object. Once showWhale(true) has run, Update also
 * drives the whale cycle, whose wheleTime flag ChainAnimation and PlayerManager_1_2 read.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class GameController_1_2 : SingletonMonoBehaviour<GameController_1_2>
{

	public GameObject world;
	private GameObject player;
	private GameObject startPos;
	private GameObject goalPos;

	public GameObject whale;
	public GameObject whale_spray;
	public GameObject whale_open;
	public GameObject whale_close;


	public bool mouseDown = false;
	public int appearCount = 100;
	public int appearDuration = 100;
	private int aCnt = 0;
	private int dCnt = 0;
	public bool wheleTime = false;

	private bool whaleMode=false;
	

	public bool isShowingStartWindow = true;


	
	void Start ()
	{
		player = GameObject.FindWithTag("Player");
		startPos = GameObject.FindWithTag("start");
		goalPos = GameObject.FindWithTag("goal");
		showWhale(false);
		// Starting below zero lengthens the first closed phase: with appearCount 100 the spray
		// appears after about 150 frames and the whale opens after 200, while later closed phases
		// take 100.
		aCnt = -100;
		
		if(TempData.retryFlag)SingletonMonoBehaviour<MasterController>.Instance.awakeRetryMode();

		SceneEffect.startEffect( new SceneEffect.onStart(onFinishStartEffect) );
		
		SingletonBGMBehaviour<BGMManager>.Instance.PlayBGM(string.Empty);
	}

	public void onFinishStartEffect()
	{
		if(TempData.retryFlag)
		{
			SingletonMonoBehaviour<MasterController>.Instance.startRetryMode();
			return;
		}
		//新規プレイ
		SingletonMonoBehaviour<MasterController>.Instance.startOpeningText();

	}


	public void startEndingText()
	{
		SingletonMonoBehaviour<MasterController>.Instance.startEndingText();
	}

	public void showStartBoard()
	{
		SingletonMonoBehaviour<MasterController>.Instance.showUI();
		SingletonMonoBehaviour<MasterController>.Instance.showStartLabel();
		
		StartCoroutine("showTime", 60);
	}
	
	private IEnumerator showTime(int numberOfFrames)
	{
           // Frames are only counted while MasterController reports isPlaying, so a paused game
           // stretches the wait.
           while (numberOfFrames > 0) {
				if(SingletonMonoBehaviour<MasterController>.Instance.isPlaying)numberOfFrames--;
               yield return null;
           }
		   startGame();
	}
	
	public void startGame(){
		SingletonMonoBehaviour<MasterController>.Instance.hideUI();
		//カウント再開
		SingletonMonoBehaviour<TimerController>.Instance.resume();
		SingletonBGMBehaviour<BGMManager>.Instance.PlayBGM("gameBGM");
		isShowingStartWindow = false;
	}
	
	private void setPlayer(bool b){
    	if(b)
    	{
        	player.SendMessage("pause");
    	}
    	else
    	{
        	player.SendMessage("resume");
    	}
	}
	
	public void finishGame()
	{
		player.SendMessage("gameClear");
	}
	
	public void gameOver()
	{		
	    //カウント止める
		SingletonMonoBehaviour<TimerController>.Instance.pause();
		StartCoroutine("gameoverDelay", 60);
		
    }	
    
	private IEnumerator gameoverDelay(int numberOfFrames)
	{
           while (numberOfFrames > 0) {
				if(SingletonMonoBehaviour<MasterController>.Instance.isPlaying)numberOfFrames--;
               yield return null;
           }
		   SingletonMonoBehaviour<MasterController>.Instance.gameOver();
	}
	

	
		
	/// <summary>
	/// False hides the closed, open and spray parts; true makes the closed whale visible and tweens
	/// the whale to x -7.2 over 1.7 seconds.
	/// </summary>
	public void showWhale(bool b)
	{
		whaleMode = b;
		whale_close.SetActive(b);
        whale_open.SetActive(false);
        whale_spray.SetActive(false);
		if(b)
		{
        	iTween.MoveTo(whale, iTween.Hash("x",-7.2f,"time",1.7f, "easetype",iTween.EaseType.easeInSine));
		}
		
	}

	private void updateEvent()
	{
		// Uses the integer half of appearCount, so the spray shows midway through a closed phase.
		if(aCnt == appearCount/2)
		{
            whale_spray.SetActive(true);
		}
		if(!wheleTime)
		{
			aCnt++;
			if(aCnt==appearCount)
			{
				wheleTime = true;
				whale_close.SetActive(false);
				whale_open.SetActive(true);
                whale_spray.SetActive(false);
				resetCnt();
                SingletonMonoBehaviour<SEManager>.Instance.PlaySE("se_go");
			}
		}else{
			// Whale time lasts appearDuration frames, then the whale closes, wheleTime clears and
			// both counters restart from 0.
			if(dCnt < appearDuration)
			{
				dCnt++;
				if(dCnt == appearDuration)
				{
					wheleTime = false;
					whale_close.SetActive(true);
					whale_open.SetActive(false);
                    whale_spray.SetActive(false);
				    resetCnt();
				}
			}		
		}
	}
	
	private void resetCnt()
	{
		aCnt = 0;
		dCnt = 0;
	}
	
		
	void Update ()
	{

		//マウスクリック状態。
		if(SingletonMonoBehaviour<MasterController>.Instance.isPlaying && !isShowingStartWindow)
		{
			// mouseDown keeps a repeated press, or a release without a press, from sending a
			// second pause or resume.
			if(Input.GetMouseButtonDown(0) && !mouseDown)
			{
				SingletonMonoBehaviour<MasterController>.Instance.tapCount ();
				mouseDown = true;
				setPlayer(mouseDown);
			}
			if(Input.GetMouseButtonUp(0) && mouseDown)
			{
				mouseDown = false;
				setPlayer(mouseDown);
			}
			if(whaleMode)
			{
				updateEvent();
			}
		}

	}
	
	
}
