/*
 * Drives the story-select menu. Start sets story mode, resets storyNo to 0, hides the load dialog,
 * and starts the menu music and an analytics view. Picking a mission reads its saved progress: if
 * both values are above zero, a dialog offers to resume; otherwise the opening scene loads. Yes
 * rebuilds the stage order from the saved start stage and jumps to the saved position, and No
 * starts the opening.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameSelectStory : MonoBehaviour {

	public GameObject m_btniPhone;
	public GameObject m_btnAndroid;
	public GameObject m_loadDialog;

	private int selectMissionNo;

	// Use this for initialization
	void Start () {	

		TempData.stageSelectMode = TempData.SELECT_MODE_STORY;	

		TempData.storyNo = 0;

		m_btniPhone.SetActive(false);

		m_btnAndroid.SetActive(true);

		m_loadDialog.SetActive(false);

		SingletonBGMBehaviour<BGMManager>.Instance.PlayBGM ("menuBGM");
		
		SceneEffect.startEffect(onFinishStartEffect);

		print(GoogleAnalyticsKey.MISSION);
		SingletonMonoBehaviour<GoogleAnalyticsController>.Instance.TrackView(GoogleAnalyticsKey.MISSION);
		
	}
	
	// Update is called once per frame
	void Update () {



	}

	public void onFinishStartEffect(){
		
	}

	public void onClickMission1btn(){
		gotoStory(1);
	}
	
	public void onClickMission2btn(){
		gotoStory(2);
	}
	
	public void onClickMission3btn(){
		gotoStory(3);
	}
	
	public void onClickMission4btn(){
		gotoStory(4);
	}

	private void gotoStory(int n)
    {
	    TempData.storyNo = n;

	    List<int> data = SaveData.loadMission(n);
	    Debug.Log("load data : " + data[0] + " - " + data[1]);
	   
	   // Both the start stage and the count must be positive for a resume offer; selectMissionNo
	   // keeps the choice for the dialog buttons.
	   if(data[0]>0 && data[1]>0){
	   		Debug.Log("Save Data Exist");
	    	selectMissionNo = n;
	    	m_loadDialog.SetActive(true); 
	   }else{
	   		Debug.Log("No Save Data");
	    	SceneEffect.endEffect("game_story_opening");
	   }
    

    }

	public void OnClickYesBtn(){
		List<int> data = SaveData.loadMission(selectMissionNo);
		TempData.startStageNo = data[0];
		TempData.stageCnt = data[1];
		TempData.retryFlag = false;
		
		// The three stages play in rotation from startStageNo, so a start of 2 gives 2, 3, 1. Any
		// other start value leaves stageArray unchanged.
		if(TempData.startStageNo == 1){
			TempData.stageArray[0] = 1;
			TempData.stageArray[1] = 2;
			TempData.stageArray[2] = 3;
		}else if(TempData.startStageNo == 2){
			TempData.stageArray[0] = 2;
			TempData.stageArray[1] = 3;
			TempData.stageArray[2] = 1;
		}else if(TempData.startStageNo == 3){
			TempData.stageArray[0] = 3;
			TempData.stageArray[1] = 1;
			TempData.stageArray[2] = 2;
		}
		
		Debug.Log(TempData.stageArray);
		// stageCnt indexes that order, so a start of 2 with a count of 1 resumes at stage 3.
		TempData.stageNo = TempData.stageArray[TempData.stageCnt];
		TempData.currentStage = "stage"+TempData.storyNo.ToString()+"_"+TempData.stageNo.ToString();
		SceneEffect.endEffect(TempData.currentStage);
	}

	public void OnClickNoBtn(){
		SceneEffect.endEffect("game_story_opening");
	}

	public void OnClickLoadDialogCloseBtn(){
		m_loadDialog.SetActive(false);	
	}

	public void gotoSelectStage() {
		SceneEffect.endEffect("game_select_stage");
	}

	public void gotoTop() {
		SceneEffect.endEffect("top");
	}

}
