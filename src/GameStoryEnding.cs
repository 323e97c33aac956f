/*
 * Runs the story ending screen: Start sets the mission number and title sprites from
 * TempData.storyNo, starts the scene fade-in and logs an all-clear view. When the ending animation
 * ends, GameStoryEndingAnim.onEnd calls checkCollection, which saves the story's reward item,
 * overlays the get_collection scene and three seconds later runs checkAllClear.
 */
using UnityEngine;

public class GameStoryEnding : MonoBehaviour {

	public UISprite m_missionNo;

	public UISprite m_title;

	// Use this for initialization
	void Start () {
		//キャラセット
		m_missionNo.spriteName = "game_ending_m" + TempData.storyNo;
		m_title.spriteName = "game_ending_t" + TempData.storyNo;

		SceneEffect.startEffect (onFinishStartEffect);
		
		print("M" + TempData.storyNo + "_" + GoogleAnalyticsKey.ALLCLEAR);
		SingletonMonoBehaviour<GoogleAnalyticsController> .Instance.TrackView("M" + TempData.storyNo + "_" + GoogleAnalyticsKey.ALLCLEAR);
		
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void onFinishStartEffect(){
	}

	/// <summary>
	/// コレクションの確認 新規アイテムリストに獲得したアイテムがないかを確認する
	/// </summary>
	public void checkCollection(){
		bool flag = false;

		//今のストーリーに対応するコレクション番号を指定し、新規アイテムであるかを調べる
		if (TempData.storyNo == 1) {
			flag = SaveData.loadCollectionFromId(5);
		} else if (TempData.storyNo == 2) {
			flag = SaveData.loadCollectionFromId(11);
		} else if	(TempData.storyNo == 3){
			flag = SaveData.loadCollectionFromId(17);
		}else if(TempData.storyNo == 4) {
			flag = SaveData.loadCollectionFromId(24);
		}
		flag = false;
		//その結果があるかどうか 新規であればフラグが立っている
		if (flag == false) {

			//新規の有無の確認を行ったので、今回は新規アイテムを再度獲得されないように、データを書き換える。
			if (TempData.storyNo == 1) {
				// Marks the story's reward item as owned and tells get_collection which one to
				// show; story 3, for example, saves and shows 17.
				SaveData.saveCollection(5, true);
				TempData.getCollectionNo = 5;
			} else if (TempData.storyNo == 2) {
				SaveData.saveCollection(11, true);
				TempData.getCollectionNo = 11;
			} else if	(TempData.storyNo == 3){
				SaveData.saveCollection(17, true);
				TempData.getCollectionNo = 17;
			}else if(TempData.storyNo == 4) {
				SaveData.saveCollection(24, true);
				TempData.getCollectionNo = 24;
			}
			//次に進む⇒ロードで追加するゲームを通過する。
			// get_collectionを別シーンの追加で読み込み。
			Application.LoadLevelAdditive("get_collection");
			// Invoke finds the method by name, so renaming checkAllClear stops this delayed call
			// without any compile error.
			Invoke("checkAllClear",3);
		}
	}
	private void checkAllClear(){
		StageInfo[] info = SaveData.loadAllStageInfo();
		bool flag = true;
		// A full clear needs exactly 21 stage records, each with clearCount above zero; any other
		// record count means not cleared.
		if (info.Length == 21) {
			for (int i = 0; i < info.Length; i++) {
				if (info [i].clearCount == 0) {
					flag = false;
					break;
				}
			}
		} else {
			flag = false;
		}
		Debug.Log (flag);
		
		if(flag){
			
			//今回のストーリーの新規アイテムの獲得の確認を行い、獲得していない場合はデータを書き換える。
			bool ref_flag = SaveData.loadCollectionFromId (25);
			if (ref_flag == false) {
				// Item 25 is granted only once, because nothing is saved or shown when it is
				// already owned.
				SaveData.saveCollection (25, true);
				TempData.getCollectionNo = 25;
				Application.LoadLevelAdditive ("get_collection");
			}
		}
	}

	public void gotoTop(){
		SceneEffect.endEffect("top");
	}
}
