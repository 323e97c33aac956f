/*
 * Drives the stage-select menu. Start sets stage-select mode and loads each saved stage record
 * into its list item. It then shows one of four mission pages, using the story in TempData, or
 * page 1 when that story is 0. The next and previous buttons step missionNo between 1 and 4 and
 * hide themselves at the ends. Picking a stage removes the button components from every item,
 * records the choice in TempData and ends into a scene named from story and stage.
 */
using UnityEngine;

public class GameSelectStage : MonoBehaviour {

    public GameObject[] m_itemList;

    // ボタンコンポーネント
    public GameObject m_nextBtn;
    public GameObject m_prevBtn;

    // サムネ関連
    public UISprite m_PageNo;
    public UISprite m_MissionTitle;

    public GameObject m1;
	public GameObject m2;
	public GameObject m3;
	public GameObject m4;

    private int missionNo = 1;

    void Start() {

		TempData.stageSelectMode = TempData.SELECT_MODE_STAGE;

		for(int i = 0; i < m_itemList.Length; i++)
		{
			// The first 15 items map five per story; for example, index 7 gives story 2, stage 3.
			// Index 15 and above all go to story 4 with stage i-14, so index 17 is stage 3.
			int storyNo = i/5+1;
			int stageNo = i%5+1;
			if(i>=15){
				storyNo=4;
				stageNo=i-14;
			}
			StageInfo info = SaveData.loadStageInfo(storyNo,stageNo);
			SelectStageItem item = m_itemList[i].GetComponent<SelectStageItem>();
			item.setItem(info,i+1);
		}

        m_prevBtn.SetActive(true);
        m_nextBtn.SetActive(true);

		// GameSelectStory resets storyNo to 0, so in that case page 1 opens with Previous hidden
		// and Next left visible.
		if(TempData.storyNo == 0){
			changeMission(1);
			if (missionNo == 1) {
				m_prevBtn.SetActive(false);
			}
		}else{
			changeMission(TempData.storyNo);
			
			if (missionNo == 4) {
				m_nextBtn.SetActive(false);
			}
			
			if (missionNo == 1) {
				m_prevBtn.SetActive(false);
			}
		}



		
		SingletonBGMBehaviour<BGMManager>.Instance.PlayBGM("menuBGM");

		SceneEffect.startEffect(onFinishStartEffect);

		if(SingletonMonoBehaviour<GoogleAnalyticsController>.Instance != null)
		{
			SingletonMonoBehaviour<GoogleAnalyticsController>.Instance.TrackView(GoogleAnalyticsKey.STAGE);
		}
    }

    void Update() {
    }

    public void onFinishStartEffect() {
    }

    public void nextMission() {
        missionNo++;
        changeMission(missionNo);

        if (missionNo == 4) {
            m_nextBtn.SetActive(false);
        }

        m_prevBtn.SetActive(true);

    }

    public void prevMission() {
        missionNo--;
        changeMission(missionNo);

        if (missionNo == 1) {
            m_prevBtn.SetActive(false);
        }

        m_nextBtn.SetActive(true);

    }

    /// <summary>
    /// Any n other than 1, 2 or 3 shows page m4, but the sprite names still use n itself.
    /// </summary>
    private void changeMission(int n) {

        missionNo = n;

        if (n == 1) {
            m1.SetActive(true);
            m2.SetActive(false);
            m3.SetActive(false);
            m4.SetActive(false);
        }
        else if (n == 2) {
            m1.SetActive(false);
            m2.SetActive(true);
            m3.SetActive(false);
            m4.SetActive(false);
        }
        else if (n == 3) {
            m1.SetActive(false);
            m2.SetActive(false);
            m3.SetActive(true);
			m4.SetActive(false);
        }
        else {
            m1.SetActive(false);
            m2.SetActive(false);
            m3.SetActive(false);
            m4.SetActive(true);
        }


        m_MissionTitle.spriteName = "select_stage_m_title" + n;
        m_PageNo.spriteName = "pageNo" + n;
    }
	
	public void gotoStage(int storyNo,int stageNo){
		Debug.Log(storyNo);
		Debug.Log(stageNo);


		// Removes Btn and UIEventTrigger from all items, so no item keeps its tap handlers during
		// the scene transition.
		for(int i=1;i<=m_itemList.Length;i++)
		{
			SelectStageItem item = m_itemList[i-1].GetComponent<SelectStageItem>();
			Destroy(item.GetComponent<Btn>());
			Destroy(item.GetComponent<UIEventTrigger>());
		}

		// retryFlag is cleared and the story and stage are stored before currentStage is built.
		// For example, story 2 stage 3 gives stage2_3, which is also the scene passed to
		// endEffect.
		TempData.retryFlag = false;
		TempData.storyNo = storyNo;
		TempData.stageNo = stageNo;
		TempData.currentStage = "stage"+TempData.storyNo.ToString()+"_"+TempData.stageNo.ToString();
		Debug.Log(TempData.currentStage);
		SceneEffect.endEffect(TempData.currentStage);
	}

    public void gotoSelectStory() {
        SceneEffect.endEffect("game_select_story");
    }

    public void gotoTop() {
        SceneEffect.endEffect("top");
    }
}
