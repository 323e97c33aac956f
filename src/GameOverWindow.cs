/*
 * Sets up the game-over screen. On Awake it activates the label, passes the timer's timeup state
 * to it, stops the BGM and plays the game-over sound. tweenLabel starts the label's alpha and
 * position tweens, and the button handlers return to the start stage or replay the stage through
 * MasterController.
 */
using UnityEngine;

public class GameOverWindow : MonoBehaviour {

	private GameObject quitBtn;
	private GameObject retryBtn;
	private GameObject gameOverLabel;


	void Awake(){
		gameOverLabel = base.transform.FindChild("GameOverLabel").gameObject;
		setText();
		SingletonBGMBehaviour<BGMManager>.Instance.StopBGM();
		SingletonMonoBehaviour<SEManager>.Instance.PlaySE("se_gameover");

	}

	public void setText(){
		gameOverLabel.SetActive(true);
		gameOverLabel.GetComponent<GameOverLabel>().isTimeup = SingletonMonoBehaviour<TimerController>.Instance.timeup;
	}

	public void tweenLabel(){
		gameOverLabel.GetComponent<TweenAlpha>().enabled = true;
		gameOverLabel.GetComponent<TweenPosition>().enabled = true;	
	}

	public void gotoStartStage(){
		if(TempData.stageSelectMode==TempData.SELECT_MODE_STORY)
		{
			// Story mode asks for confirmation first, and AlertAction runs gotoStartStageAction on
			// OK.
			SingletonActionBehaviour<AlertAction>.Instance.onOk(gotoStartStageAction);	
		}else{
			
			gotoStartStageAction();
		}
	}
	

	private void gotoStartStageAction(){
		SingletonMonoBehaviour<MasterController>.Instance.gotoStartStage();	
		SingletonBGMBehaviour<BGMManager>.Instance.StopBGM();
	}

	public void gotoReplayStage(){
		SingletonMonoBehaviour<MasterController>.Instance.gotoReplayStage();
		SingletonBGMBehaviour<BGMManager>.Instance.StopBGM();
	}
}
