/*
 * Runs the mission opening screen for TempData.storyNo: Start fills the number, title, three unit
 * and three name sprites, hides both confirm panels, starts the menu music and the fade-in, and
 * logs a mission-start view. When the fade-in ends, onFinishStartEffect starts the typewriter
 * text. A stage button calls selectStage, which writes the start stage and play order into
 * TempData, fills a confirm panel in that order and tweens it in over a darkening backdrop. The
 * clicked flag blocks further selections until closeConfirmPanel fades the panel out, and
 * gotoStage then loads the chosen stage scene.
 */
using UnityEngine;

public class GameStoryOpening : MonoBehaviour {
	
	//ミッションナンバーコマの配列
	public UISprite m_missionNo;
	
	//ミッションタイトルの配列
	public UISprite m_missionTitle;
	
	//ユニットの配列
	public UISprite m_unit1Base;
	public UISprite m_unit2Base;
	public UISprite m_unit3Base;
	
	//ユニットのアイコンの配列
	public UISprite m_unit1Job;
	public UISprite m_unit2Job;
	public UISprite m_unit3Job;

	/// <summary>
	/// Assigned only in onFinishStartEffect, so it is null until the fade-in has finished.
	/// </summary>
	private GameObject textLabel;

	/// <summary>
	/// Set by selectStage and cleared by closeConfirmPanel, so a second stage press while a panel
	/// shows is ignored.
	/// </summary>
	private bool clicked;

	//確認パネル
	public GameObject m_ConfirmPanel;
	public GameObject m_ConfirmPanel4;
	public GameObject m_ConfirmPanelBlack;


	// Use this for initialization
	void Start () {
		//キャラセット
		m_missionNo.spriteName = "mission_opening_m" + TempData.storyNo;
		m_missionTitle.spriteName = "mission_opening_t" + TempData.storyNo;
		
		//ユニットセット
		m_unit1Base.spriteName = "mission_opening_unit"+App.STAGE_UNIT_NO[TempData.storyNo - 1,0];
		// App.STAGE_UNIT_NO rows are stories counted from zero, so story 2 reads row 1, columns 0
		// to 2.
		m_unit2Base.spriteName = "mission_opening_unit"+App.STAGE_UNIT_NO[TempData.storyNo - 1,1];
		m_unit3Base.spriteName = "mission_opening_unit"+App.STAGE_UNIT_NO[TempData.storyNo - 1,2];
		
		//アイコンセット
		int temp = (TempData.storyNo - 1) * 5;
		// Names are numbered five per story and padded to two digits: story 2 gives temp 5 and
		// names _06, _07 and _08.
		m_unit1Job.spriteName = "mission_opening_name_" + ((temp + 1) < 10 ? "0" + (temp + 1) : "" + (temp + 1));
		m_unit2Job.spriteName = "mission_opening_name_" + ((temp + 2) < 10 ? "0" + (temp + 2) : "" + (temp + 2));
		m_unit3Job.spriteName = "mission_opening_name_" + ((temp + 3) < 10 ? "0" + (temp + 3) : "" + (temp + 3));

		// Both panels start hidden; selectStage shows the three-unit panel for stories 1 to 3 and
		// the other for story 4 and up.
		m_ConfirmPanel.SetActive(false);
		m_ConfirmPanel4.SetActive(false);
		
		SingletonBGMBehaviour<BGMManager>.Instance.PlayBGM("menuBGM");

		SceneEffect.startEffect (onFinishStartEffect);

		
		print("M" + TempData.storyNo + "_" + GoogleAnalyticsKey.MISSIONSTART);
		SingletonMonoBehaviour<GoogleAnalyticsController> .Instance.TrackView("M" + TempData.storyNo + "_" + GoogleAnalyticsKey.MISSIONSTART);
		
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void onFinishStartEffect(){
		// Needs an object tagged typeWriterInGame carrying TextTypeWriterInStoryOp in the scene
		// when the fade-in ends.
		textLabel = GameObject.FindGameObjectWithTag ("typeWriterInGame");
		
		textLabel.GetComponent<TextTypeWriterInStoryOp> ().startOpeningText ();
		
	}




	// 各ステージ選択ボタン
	
	
	public void onClickStage1Btn(){
		selectStage (1);
	}
	
	public void onClickStage2Btn(){
		selectStage (2);
	}
	
	
	public void onClickStage3Btn(){
		selectStage (3);
	}
	/// <summary>
	/// ステージ選択
	/// </summary>
	/// <param name="n">N.</param>
	private void selectStage(int n){
		// Guards against a double selection; the flag stays set until closeConfirmPanel runs.
		if (clicked) return;
		clicked = true;

		TempData.retryFlag = false;

		TempData.startStageNo = n; //スタートステージ
		TempData.stageNo = n; //最初は n. n.case1,2,3 3面あるので全3パターンへの対応
		TempData.stageCnt = 0; //ステージの時に必要な段階での番号。こちらは使用しない
		// Story 2 with stage 3 gives "stage2_3", the scene that gotoStage later loads.
		TempData.currentStage = "stage" + TempData.storyNo.ToString() + "_" + TempData.stageNo.ToString(); // ゲーム丸ごと移動する際に利用し、デバッグ中は利用しない。

		//TempData.stageArray[i] ⇒ 配列の内容で攻略順が決まる。i = stageCnt 例 stageArray[0] ⇒ 一番目の攻略がm_stageのstage?という形
		if (n == 1) {
			// Each choice rotates 1, 2, 3 to begin at n, so picking 2 gives 2, 3, 1; entries from
			// index 3 up are not written here and keep what TempData already holds.
			TempData.stageArray [0] = 1;
			TempData.stageArray [1] = 2;
			TempData.stageArray [2] = 3;
		}else if (n == 2){
			TempData.stageArray [0] = 2;
			TempData.stageArray [1] = 3;
			TempData.stageArray [2] = 1;
		}else if (n == 3){
			TempData.stageArray [0] = 3;
			TempData.stageArray [1] = 1;
			TempData.stageArray [2] = 2;
		}


		//UIの表示
		
		//各ステージでの流れを確認
		if (TempData.storyNo < 4) {
			// Fills slots Stage1 to Stage5 from stageArray[0] to [4], so the panel lists stages in
			// play order; each slot needs Unit and Name children with UISprite components.
			for (int i = 1, ii = 5; i <= ii; i++) {
				//3x3 のStageNo_カウント それぞれに対してステージ番号を番号をつけていく。
				GameObject obj = m_ConfirmPanel.transform.Find ("Stage"+i).gameObject;
				
				//オブジェクトを取得
				GameObject image = obj.transform.Find ("Unit").gameObject;
				GameObject text = obj.transform.Find ("Name").gameObject;
				
				//画像を取得
				UISprite unitImage = image.GetComponent<UISprite> ();
				UISprite nameImage = text.GetComponent<UISprite> ();
				
				int stageNo = TempData.stageArray [i-1];
				
				int unitno = App.STAGE_UNIT_NO [TempData.storyNo - 1, stageNo-1];
				
				// Same numbering as Start: story 3, stage 2 gives (3-1)*5+2 = 12, shown as _12.
				int jobno = (TempData.storyNo - 1) * 5 + stageNo;
				
				nameImage.spriteName = "mission_opening_name_"  + ((jobno) < 10 ? "0" + (jobno) : "" + (jobno));
				unitImage.spriteName = "mission_opening_unit"+unitno;
			}
			
			//エフェクト
			m_ConfirmPanel.SetActive (true);
			// closeConfirmPanel fades the panel to alpha 0 without deactivating it, so alpha is
			// restored before the scale tween replays.
			m_ConfirmPanel.GetComponent<UIPanel> ().alpha = 1;
			m_ConfirmPanel.GetComponent<TweenScale> ().ResetToBeginning ();
			m_ConfirmPanel.GetComponent<TweenScale> ().Play();
			
			// 背景を暗くするための黒セット.アルファ0にしてTweenAlphaの再生
			m_ConfirmPanelBlack.GetComponent<UISprite> ().alpha = 0;
			m_ConfirmPanelBlack.GetComponent<TweenAlpha> ().ResetToBeginning ();
			m_ConfirmPanelBlack.GetComponent<TweenAlpha> ().delay = 0.3f;
			m_ConfirmPanelBlack.GetComponent<TweenAlpha> ().to = 0.5f;
			m_ConfirmPanelBlack.GetComponent<TweenAlpha> ().Play();
		}else{
			// The story 4 panel has six slots, Stage1 to Stage6, read from stageArray[0] to [5].
			for ( int i = 1 ; i <= 6 ; i++ ){
				//5x5 のStageNo_カウント それぞれに対してステージ番号を番号をつけていく。
				GameObject obj = m_ConfirmPanel4.transform.Find ("Stage"+i).gameObject;
				
				//オブジェクトを取得
				GameObject image = obj.transform.Find ("Unit").gameObject;
				GameObject text = obj.transform.Find ("Name").gameObject;
				
				//画像を取得
				UISprite unitImage = image.GetComponent<UISprite> ();
				UISprite nameImage = text.GetComponent<UISprite> ();
				
				int stageNo = TempData.stageArray [i-1];
				
				Debug.Log (TempData.storyNo);
				Debug.Log (stageNo);
				int unitno = App.STAGE_UNIT_NO [TempData.storyNo - 1, stageNo-1];
				
				int jobno = (TempData.storyNo - 1) * 5 + stageNo;
				
				nameImage.spriteName = "mission_opening_name_"  + ((jobno) < 10 ? "0" + (jobno) : "" + (jobno));
				unitImage.spriteName = "mission_opening_unit"+unitno;
			}
			
			// エフェクト
			m_ConfirmPanel4.SetActive (true);
			m_ConfirmPanel4.GetComponent<UIPanel> ().alpha = 1;
			m_ConfirmPanel4.GetComponent<TweenScale> ().ResetToBeginning ();
			m_ConfirmPanel4.GetComponent<TweenScale> ().Play();
			
			// 背景を暗くするための黒セット.アルファ0にしてTweenAlphaの再生
			m_ConfirmPanelBlack.GetComponent<UISprite> ().alpha = 0;
			m_ConfirmPanelBlack.GetComponent<TweenAlpha> ().ResetToBeginning ();
			m_ConfirmPanelBlack.GetComponent<TweenAlpha> ().delay = 0.3f;
			m_ConfirmPanelBlack.GetComponent<TweenAlpha> ().to = 0.5f;
			m_ConfirmPanelBlack.GetComponent<TweenAlpha> ().Play();
		}
	}

	/// <summary>
	/// 確認パネルを非表示にするシーン遷移等で無いパターンはこちらを実行することで非表示にして再度選び直せるようにする。
	/// </summary>
	public void closeConfirmPanel(){
		//押せないときは非表示の時なので、クリックを受け付けるところで表示しないように対応
		if (!clicked)
						return;

		//コンテキストで確立した値によって、Tweaを別々に行う
		if (TempData.storyNo < 4) {
		//エフェクトをかける 表示時は非表示の値0から表示なので値は1 表示している時は値が0でアニメーションのみを終わらせ、非表示に対応する
			TweenAlpha.Begin (m_ConfirmPanel, 0.3f, 0);
				//クリック領域を復活するのでフラグをスイッチ
				//背景を暗くする、非表示にする
				m_ConfirmPanelBlack.GetComponent<TweenAlpha>().ResetToBeginning();
				// Reuses the backdrop's TweenAlpha with no delay and a target of 0 to remove the
				// darkening straight away.
				m_ConfirmPanelBlack.GetComponent<TweenAlpha>().delay = 0;
				m_ConfirmPanelBlack.GetComponent<TweenAlpha>().to = 0;
				m_ConfirmPanelBlack.GetComponent<TweenAlpha>().Play();
				
		}else {
			TweenAlpha.Begin (m_ConfirmPanel4, 0.3f, 0);
				//クリック領域を復活するのでフラグをスイッチ
				//背景を暗くする、非表示にする
				m_ConfirmPanelBlack.GetComponent<TweenAlpha>().ResetToBeginning();
				m_ConfirmPanelBlack.GetComponent<TweenAlpha>().delay = 0;
				m_ConfirmPanelBlack.GetComponent<TweenAlpha>().to = 0;
				m_ConfirmPanelBlack.GetComponent<TweenAlpha>().Play();
		}
		// Clearing the flag lets a stage button open the panel again.
		clicked = false;
	}

	/// <summary>
	/// ゲーム画面(3面表示ならの画面)に遷移
	/// </summary>
	public void gotoStage(){
		// Saves the current story's mission with zeros for both other values, then fades out to
		// the scene named in currentStage.
		SaveData.saveMission (TempData.storyNo, 0, 0);
		SceneEffect.endEffect (TempData.currentStage);
	}
	
	/// <summary>
	/// 前の画面に戻る
	/// </summary>
	public void gotoBack(){
		SceneEffect.endEffect ("game_select_story");
	}
}
