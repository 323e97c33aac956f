/*
 * Runs stage 1-1 from fade-in to result. Start fades in, and the callback either restarts retry
 * mode or begins the opening text. showStartBoard shows the start label and waits 60 playing
 * frames before startGame resumes the timer, starts the game BGM, clears isShowingStartWindow and
 * shows the hold hint. gameOver and gameClear remove the hint and pause the timer. Game over
 * reaches MasterController after another 60-frame wait, and clear reaches it at once.
 */
using UnityEngine;
using System.Collections;

public class GameController_1_1 : SingletonMonoBehaviour<GameController_1_1>
{

	public GameObject handPrefab;
	private GameObject handAttention;

	public bool isShowingStartWindow = true;

	void Start ()
	{
		// Retry mode is prepared here, before the fade-in callback branches on the same flag.
		if(TempData.retryFlag)SingletonMonoBehaviour<MasterController>.Instance.awakeRetryMode();

		SceneEffect.startEffect( new SceneEffect.onStart(onFinishStartEffect) );

		// PlayBGM stops the source and finds no clip for this name, so no music plays during the
		// briefing.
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

	public void showStartBoard()
	{
		SingletonMonoBehaviour<MasterController>.Instance.showUI();
		SingletonMonoBehaviour<MasterController>.Instance.showStartLabel();

		// The string form of StartCoroutine passes 60 as the frame count.
		StartCoroutine("showTime", 60);
	}

	private IEnumerator showTime(int numberOfFrames)
	{
		while (numberOfFrames > 0) {
			// Frames count only while MasterController.isPlaying, so a pause stretches the wait.
			// 60 counted frames is one second at 60 fps.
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
		showAttentionHold();
	}

	public void gameOver()
	{
		hideAttentionHold();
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

	public void gameClear(){
		hideAttentionHold();
		SingletonMonoBehaviour<TimerController>.Instance.pause();
		SingletonMonoBehaviour<MasterController>.Instance.gameClear();
	}

	/// <summary>
	/// 長押しの操作説明を表示
	/// </summary>
	public void showAttentionHold(){
		// Each call makes a new hint and overwrites the field, so hideAttentionHold can remove
		// only the latest one.
		handAttention = (GameObject)Instantiate(handPrefab);
		handAttention.transform.parent = GameObject.Find("UI Root").gameObject.transform;
		handAttention.transform.localScale = new Vector3(1,1,1);
		handAttention.GetComponent<HandAttention>().setAnim(2);
	}

	public void hideAttentionHold(){
		// A destroyed or null object tests false, so calling this before showAttentionHold or
		// twice does nothing.
		if(handAttention){
			Destroy(handAttention);
		}
	}
}
