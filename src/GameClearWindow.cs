/*
 * Runs the stage-clear screen. Awake finds the child widgets and hides the link and Gokou objects,
 * and in story mode it saves mission progress. Start shows or hides Next, scales in the English
 * label and plays the clear sound. A chain of frame-counted coroutines follows. After 100 frames
 * it updates the saved stage record and grade, swaps to the Japanese label and shows the star
 * background. 30 frames later it shows the earned stars and may award a collection item. 120
 * frames after that it asks MasterController to start the ending text. The button handlers go to
 * the start stage, the next stage, an unlock scene or a link dialog.
 */
using UnityEngine;
using System.Collections;

public class GameClearWindow : MonoBehaviour {

	private GameObject nextBtn;
	private GameObject menuBtn;
	private GameObject clearLabel;
	private GameObject clearLabel_jp;
	private GameObject gokou;
	private GameObject linkBtn;
	private GameObject starEffect;
	private GameObject shineEffect;

	private StageInfo info;
	private int grade;

	void Awake(){
		nextBtn = base.transform.FindChild("Next Button").gameObject;
		menuBtn = base.transform.FindChild("Menu Button").gameObject;
		clearLabel = base.transform.FindChild("ClearLabel_en").gameObject;
		clearLabel_jp = base.transform.FindChild("ClearLabel_jp").gameObject;
		gokou = base.transform.FindChild("Gokou").gameObject;
		linkBtn = base.transform.FindChild("Link Button").gameObject;
		// The label starts at zero scale so the iTween ScaleTo in Start grows it to full size.
		clearLabel.transform.localScale = new Vector3(0,0,0);
		starEffect = base.gameObject.transform.FindChild("Kirakira/bg_stars").gameObject;
		shineEffect = base.gameObject.transform.FindChild("Kirakira/bg_shines").gameObject;
		linkBtn.SetActive(false);
		gokou.SetActive(false);
		if(TempData.stageSelectMode==TempData.SELECT_MODE_STORY)
		{
			UISprite menuBtnSprite = menuBtn.transform.FindChild("Sprite").gameObject.GetComponent<UISprite>();
			menuBtnSprite.spriteName = "btn_text_backtomenu2";
			
			// Saves story progress with the stage count plus one; GameSelectStory reads the start
			// stage and count back through loadMission to offer a resume.
			SaveData.saveMission(TempData.storyNo,TempData.startStageNo,TempData.stageCnt+1);
		}

	}

	void Start () {
		if(TempData.stageSelectMode==TempData.SELECT_MODE_STORY)
		{
			nextBtn.SetActive(true);
		}
		else
		{
			nextBtn.SetActive(false);
			// Outside story mode Next is hidden, so Menu is centred by zeroing its x while keeping
			// y and z.
			menuBtn.transform.localPosition = new Vector3(0, menuBtn.transform.localPosition.y, menuBtn.transform.localPosition.z);
		}


		iTween.ScaleTo(clearLabel,iTween.Hash("x",1,"y",1,"z",1,"time",1f,"easetype","easeInOutBack"));

		startGokou();
	
		SingletonMonoBehaviour<SEManager>.Instance.PlaySE("se_gameclear");
	

	}
	
	public void showLinkBtn(){
		linkBtn.SetActive(true);
	}

	public void startGokou(){
		gokou.SetActive(true);
		// The coroutine is started by name, so 100 is passed as its frame-count argument.
		StartCoroutine("showGokouAnimation",100);
	}

	/// <summary>
	/// Each yield null waits one rendered frame, so the delay is counted in frames rather than
	/// seconds and its length follows the frame rate.
	/// </summary>
	private IEnumerator showGokouAnimation(int numberOfFrames)
	{
		while (numberOfFrames > 0) {
			numberOfFrames--;
			yield return null;
		}		

		// setStageInfo must run first because setStarAnimation and setCollection read the grade
		// and info fields it fills.
		setStageInfo();
		clearLabel.SetActive(false);
		tweenLabel_jp ();
		setStarBgAnimation();
		StartCoroutine("delayStarAnimation",30);
	}
	
	private IEnumerator delayStarAnimation(int numberOfFrames)
	{
		while (numberOfFrames > 0) {
			numberOfFrames--;
			yield return null;
		}		
		
		setStarAnimation();
		setCollection();

		StartCoroutine("delayEndingText",120);
	}	

	private void tweenLabel_jp()
	{
		clearLabel_jp.GetComponent<TweenPosition>().enabled=true;
	}

	private IEnumerator delayEndingText(int numberOfFrames)
	{
		while (numberOfFrames > 0) {
			numberOfFrames--;
			// Starting from 120, this fires after 80 frames, which leaves 40 frames of fading
			// before the ending text starts.
			if(numberOfFrames == 40)
			{
				fadeOutEffects();
			}
			yield return null;
		}		
		
		SingletonMonoBehaviour<MasterController>.Instance.startEndingText();
	}

	private void setStageInfo(){
		info = SaveData.loadStageInfo(TempData.storyNo,TempData.stageNo);
		info.clearCount++;
		// The larger resultTime is kept as clearTime, or it is taken outright when playCount is 0;
		// for example, a stored 30 and a new 45 gives 45.
		if(info.playCount==0 || info.clearTime< SingletonMonoBehaviour<TimerController>.Instance.resultTime){
			info.clearTime = SingletonMonoBehaviour<TimerController>.Instance.resultTime;
		}
		// The grade comes from StarCheck using the result time and tap count, and the stored grade
		// only rises; for example, a stored 2 and a new 1 keeps 2.
		grade = StarCheck.starNum(SingletonMonoBehaviour<TimerController>.Instance.resultTime, TempData.tapCount);
		if(info.grade==0 || info.grade < grade){
			info.grade=grade;
		}

		SaveData.saveStageInfo(info);
	}

	private void setStarBgAnimation(){
		GameObject startField = base.transform.FindChild("StarField").gameObject;
		startField.SetActive(true);
		startField.GetComponent<StarField>().awakeStarBgField();
	}

	private void setStarAnimation(){
		GameObject startField = base.transform.FindChild("StarField").gameObject;
		startField.SetActive(true);
		startField.GetComponent<StarField>().awakeStarField(grade);
	}



	/// <summary>
	/// The collection number is always written to TempData. The item is awarded only when the
	/// stored best grade is 3 and the id is not yet saved. The save happens at once, while the
	/// scene load waits 60 frames.
	/// </summary>
	private void setCollection(){
		TempData.getCollectionNo = calcCollectionNo();

		if(info.grade == 3){
			bool flag = SaveData.loadCollectionFromId(TempData.getCollectionNo);
			if(flag==false)
			{
				StartCoroutine("delayColliction",60);
				SaveData.saveCollection(TempData.getCollectionNo,true);				  
			}
		}
		
	}

	private IEnumerator delayColliction(int numberOfFrames)
	{
		while (numberOfFrames > 0) {
			numberOfFrames--;
			yield return null;
		}				
		// Loads the collection scene additively, on top of the clear screen.
		Application.LoadLevelAdditive("get_collection");
	}

	/// <summary>
	/// Maps story and stage to a flat index: story 1 gives stageNo-1, story 2 gives stageNo+5,
	/// story 3 gives stageNo+11, and any other story gives stageNo+17. For example, story 2 stage 3
	/// gives 8.
	/// </summary>
	private int calcCollectionNo()
	{
		int num = 0;
		if(TempData.storyNo == 1){
			num = TempData.stageNo - 1;
		}else if(TempData.storyNo == 2){
			num = TempData.stageNo + 5;
		}else if(TempData.storyNo == 3){
			num = TempData.stageNo + 11;
		}else {
			num = TempData.stageNo + 17;
		}
		return num;
	}

	/// <summary>
	/// True only in story mode, when the saved shindan flag is false and at least 3 of the 12
	/// stages 1-1 through 4-3 have a clearCount above zero.
	/// </summary>
	private bool timeToShowUnlock(){
		bool flag = false;
		bool shindanFlag = SaveData.loadShindanFlag();
		if(shindanFlag == false && TempData.stageSelectMode==TempData.SELECT_MODE_STORY){
			StageInfo info1_1 = SaveData.loadStageInfo(1,1);
			StageInfo info1_2 = SaveData.loadStageInfo(1,2);
			StageInfo info1_3 = SaveData.loadStageInfo(1,3);
			StageInfo info2_1 = SaveData.loadStageInfo(2,1);
			StageInfo info2_2 = SaveData.loadStageInfo(2,2);
			StageInfo info2_3 = SaveData.loadStageInfo(2,3);
			StageInfo info3_1 = SaveData.loadStageInfo(3,1);
			StageInfo info3_2 = SaveData.loadStageInfo(3,2);
			StageInfo info3_3 = SaveData.loadStageInfo(3,3);
			StageInfo info4_1 = SaveData.loadStageInfo(4,1);
			StageInfo info4_2 = SaveData.loadStageInfo(4,2);
			StageInfo info4_3 = SaveData.loadStageInfo(4,3);

			int clearCounter = 0;
			clearCounter += (info1_1.clearCount>0) ? 1 : 0;
			clearCounter += (info1_2.clearCount>0) ? 1 : 0;
			clearCounter += (info1_3.clearCount>0) ? 1 : 0;
			clearCounter += (info2_1.clearCount>0) ? 1 : 0;
			clearCounter += (info2_2.clearCount>0) ? 1 : 0;
			clearCounter += (info2_3.clearCount>0) ? 1 : 0;
			clearCounter += (info3_1.clearCount>0) ? 1 : 0;
			clearCounter += (info3_2.clearCount>0) ? 1 : 0;
			clearCounter += (info3_3.clearCount>0) ? 1 : 0;
			clearCounter += (info4_1.clearCount>0) ? 1 : 0;
			clearCounter += (info4_2.clearCount>0) ? 1 : 0;
			clearCounter += (info4_3.clearCount>0) ? 1 : 0;
			if(clearCounter >= 3){
				flag=true;
			}
		}
		return flag;
	}

	private void fadeOutEffects()
	{
		starEffect.GetComponent<GameClearStarts>().FadeOut();
		shineEffect.GetComponent<GameClearShines>().FadeOut();
	}


	/// <summary>
	/// In story mode the move goes through an AlertAction confirmation whose OK callback performs
	/// it; other modes leave at once.
	/// </summary>
	public void gotoStartStage(){
		if(TempData.stageSelectMode==TempData.SELECT_MODE_STORY)
		{
			SingletonActionBehaviour<AlertAction>.Instance.onOk(gotoStartStageAction);	
		}else{

			gotoStartStageAction();
		}
	}

	private void gotoStartStageAction(){
		SingletonMonoBehaviour<MasterController>.Instance.gotoStartStage();	
		SingletonBGMBehaviour<BGMManager>.Instance.StopBGM();
	}


	/// <summary>
	/// BGM stops in both branches. When the unlock condition holds, the shindan flag is saved as
	/// true, so later calls take the normal next-stage path.
	/// </summary>
	public void gotoNextStage(){
		SingletonBGMBehaviour<BGMManager>.Instance.StopBGM();
		if(timeToShowUnlock())
		{
			SaveData.saveShindanFlag(true);
			SceneEffect.endEffect("unlock");
		}else{
			SingletonMonoBehaviour<MasterController>.Instance.gotoNextStage();	
		}
	}


	public void gotoLinkPage()
	{
		// Opens an AlertLink dialog with the link returned by LinkList.getLink.
		SingletonAlertBehaviour<AlertLink>.Instance.onOk(LinkList.getLink());
	}
}
