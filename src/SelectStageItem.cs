/*
 * Fills one stage icon on the stage select screen. setItem stores the StageInfo, shows stars by
 * grade for cleared stages, reads the unit from STAGE_UNIT, and loads the job, name and unit
 * images. Uncleared stages get placeholder images and lose their button, trigger and sound
 * components. onClickItem passes the stored story and stage to GameSelectStage.gotoStage on
 * m_Main.
 */
using UnityEngine;

public class SelectStageItem : MonoBehaviour {

	//ユニット画像
	public UISprite m_Unit;
	
	//ジョブ画像
	public UITexture m_Job;
	
	//カットイン画像
	public UITexture m_Image;

	//星の表示非表示用
	public GameObject[] m_starObj;

	//キャラ配列(行に依存)
	private int[,] STAGE_UNIT = new int[,] { {1,2,3,1,2,0},
											 {3,1,2,3,1,0},
											 {2,3,1,2,3,0},
											 {1,2,3,1,2,3} }; 

	private StageInfo m_info;
	
	public GameObject m_Main;
	private TweenScale tweenNormal;

	/// <summary>
	/// ステージ選択カレンダー内ステージアイコンの初期化
	/// </summary>
	void Start () {
		tweenNormal = this.gameObject.AddComponent<TweenScale> ();
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	/// <summary>
	/// アイテムセット　初期化処理
	/// </summary>
	/// <param name="info">Info.</param>
	/// <param name="no">No.</param>
	public void setItem(StageInfo info,int no){
		// onClickItem reads m_info, so setItem has to run before the icon can be clicked.
		m_info = info;

		//クリアしていない場合
		if (m_info.clearCount == 0) {
			//対応するグレード枠を削除 グレード初期化でリセットはしてはいけない。(初期OBJではグレードは回避されている)
			for (int i = 1; i <= 3; i++) {
				m_starObj [i - 1].SetActive (false);
			}
		} else {
			// Star i shows when i is at most grade: grade 2 shows the first two stars and hides
			// the third.
			for (int i = 1; i <= 3; i++) {
				//for分が通過している番号がmission_scoresのindexで持っているスコア以下ならばACTIVE状態のままにして表示する
				if (i <= m_info.grade) {
					m_starObj [i - 1].SetActive (true);
				} else {
					//満たしていなければ非表示にしていく
					m_starObj [i - 1].SetActive (false);
				}
			}
		}
	
		//ストーリー番号とステージ番号からユニット番号を取得
		int unitNo = this.STAGE_UNIT [info.storyNo-1,info.stageNo-1];

		//番号を2桁の文字列にする
		string si = (no < 10 ? "0" + no : "" + no);
		// The icon number is padded to two digits, so 7 gives "07" and the images "job07" and
		// "job_name07".
		string job;
		string name;
		string unitImage;
		
		//クリアしている場合

		if(m_info.clearCount > 0){
			job = "job"+ si;
			name = "job_name" + si;
			unitImage = "select_stage_panel_unit" + unitNo;
		}else{
			//クリアしていない場合、クラスを削除により
			//イベントを初期化していく
			job = "job"+ si + "_off";
			name = "job_name_no";
			unitImage = "select_stage_panel_unit_no";
			// The components are not added back, so once setItem has run for an uncleared stage
			// the icon stays without them.
			Destroy(this.GetComponent<Btn>());
			Destroy(this.GetComponent<UIEventTrigger>());
			Destroy(this.GetComponent<CustomUIPlaySound>());
		}
		this.m_Job.mainTexture = (Texture2D)Resources.Load ("SelectStage/"+name);
		this.m_Image.mainTexture = (Texture2D)Resources.Load ("SelectStage/"+job);
		this.m_Unit.spriteName = unitImage;
		
	}

	/// <summary>
	/// ゲーム画面(3面表示ならの画面)に遷移
	/// </summary>
	public void onClickItem(){
		GameSelectStage gamescript = m_Main.GetComponent<GameSelectStage>();
		gamescript.gotoStage (m_info.storyNo,m_info.stageNo);
	}
}
