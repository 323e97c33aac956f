/*
 * Drives the job result screen. Start hides the card, rays, stars, share buttons and related-job
 * panel. setJob loads the saved job number into the card image, title texture, background and
 * related-job list. The onEndOpening methods then reveal rays, stars, card, text and parameter
 * graph in stages, while fix jumps straight to the final layout. The related-job panel fades in
 * and out on demand, and share copies a bundled image out of StreamingAssets and passes it, with a
 * message and page address, to the Android share call.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public class MyJobResult : MonoBehaviour {

	const int CARD_FIX_X = -337;
	const int CARD_FIX_Y = 53;
	
	public GameObject m_anim01;

	public GameObject m_rayLayer;
	public GameObject m_opBG;
	public GameObject m_starLayer;
	public GameObject card;
	public GameObject text;
	public GameObject m_graph;
	public GameObject m_JobList;
	public GameObject m_twitterBtn;
	public GameObject m_facebookBtn;
	public GameObject m_shareBtn;

	public GameObject[] m_bgList;

	public GameObject m_text01;

	int jobNo;
	private Entity_share shareList;

	// Use this for initialization
	void Start () {
		// Rayにレイヤーに対してTweenAlphaで点滅するように設定する


		TweenAlpha alpha = m_rayLayer.GetComponent<TweenAlpha>();
		alpha.delay = 0f;
		// A zero duration sets the ray layer's alpha to 0 at once, so the later fade-in starts
		// from transparent.
		TweenAlpha.Begin(m_rayLayer, 0f, 0f); // 消す

		m_rayLayer.SetActive(false);
		card.SetActive(false);

		// 関連職列表示
		RelatedJobList shindan = m_JobList.GetComponent<RelatedJobList>();
		shindan.init();
		m_JobList.SetActive(false);

		// 診断結果名のテキもOFF
		m_text01.SetActive(false);

		
		GameObject[] starList = GameObject.FindGameObjectsWithTag("star");
		foreach(GameObject star in starList){
			UISprite s = star.GetComponent<UISprite>();
			s.enabled = false;
			
		}
		m_starLayer.SetActive(false);

		m_twitterBtn.SetActive(false);
		m_facebookBtn.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {

	}

	// ここでボタンに画像を反映する
	public void setJob(){
		// 診断結果を切り替える
		jobNo = SaveData.loadMyJobNo();

		string imagePath = string.Empty;
		if(jobNo < 10){
			// Pads single-digit numbers to two digits: job 7 gives "shindan07", job 12 gives
			// "shindan12".
			imagePath = "shindan0" + jobNo;
		}else{
			imagePath = "shindan" + jobNo;
		}

		string textPath = string.Empty;
		if(jobNo < 10){
			textPath = "shindan_text0" + jobNo;
		}else{
			textPath = "shindan_text" + jobNo;
		}

		UITexture t = card.GetComponent<UITexture>();
		t.mainTexture =(Texture2D) Resources.Load("shindan/" + imagePath);

		UITexture tt = text.GetComponent<UITexture>();
		tt.mainTexture =(Texture2D) Resources.Load("shindan/" + textPath);

		// ここで関連職を選択する
		RelatedJobList list = m_JobList.GetComponent<RelatedJobList>();
		list.setJobList(jobNo);

		// カード背景切り替え
		int no = (jobNo - 1) % 3 + 1;

		for(int i=0; i<3; i++){
			if(no == i+1){
				m_bgList[i].SetActive(true);
			}else{
				m_bgList[i].SetActive(false);
			}
		}
	}

	// 固定する
	public void fix(){
		m_starLayer.SetActive(false);
		m_rayLayer.SetActive(false);
		m_anim01.SetActive(false);
		m_opBG.SetActive(false);
		
		card.SetActive(true);
		// Removes the card's tweens so none of them can later move, scale, rotate or recolor the
		// card out of the fixed layout set below.
		Destroy(card.GetComponent<TweenScale>());
		Destroy(card.GetComponent<TweenRotation>());
		Destroy(card.GetComponent<TweenColor>());
		Destroy(card.GetComponent<TweenPosition>());
		
		// 表示位置をずらす
		card.GetComponent<UITexture>().color = Color.white;
		card.transform.localScale = Vector3.one;
		card.transform.localPosition = new Vector3(CARD_FIX_X, CARD_FIX_Y);
		
		m_text01.SetActive(true);
	}

	/////////////////////////////////////////////////////
	// Opening終了部分
	// 

	// ここで一次演出終了
	public void onEndOpening01(){
		m_anim01.SetActive(false);
		m_rayLayer.SetActive(true);
		card.SetActive(true);

		TweenAlpha alpha = m_rayLayer.GetComponent<TweenAlpha>();
		alpha.delay = 0.3f;
		alpha.to = 1f;
		alpha.from = 0f;
		alpha.duration = 0.3f;
		alpha.Play();
		
		m_starLayer.SetActive(true);
		
		GameObject[] starList = GameObject.FindGameObjectsWithTag("star");
		foreach(GameObject star in starList){
			UISprite s = star.GetComponent<UISprite>();
			s.enabled = true;
			Vector3 pos = star.transform.localPosition;
			
			// Each star keeps its scene position as the tween target and starts from the center,
			// so the stars burst outward with random 0.2–0.5 second timings.
			star.transform.localPosition = Vector3.zero;
			star.AddComponent<TweenPosition>();
			
			TweenPosition t = star.GetComponent<TweenPosition>();
			t.method = UITweener.Method.EaseOut;
			t.delay = 0.2f;
			t.duration = Random.Range(0.2f, 0.5f);
			t.from = Vector3.zero;
			t.to = pos;
			
			t.Play();
		}
	}

	public void onEndOpeningForKira(){
		SingletonMonoBehaviour<SEManager>.Instance.PlaySE("se_kira");
	}
	public void onEndOpening02(){

		TweenAlpha alpha = m_rayLayer.GetComponent<TweenAlpha>();
		
		alpha.delay = 0.4f;
		alpha.to = 0f;
		alpha.from = 1f;
		alpha.duration = 0.5f;
		TweenAlpha.Begin(m_rayLayer, 0.5f, 0f); // 消す
	}

	public void onEndOpening03(){
		m_rayLayer.SetActive(false);
		
		// 背景を消す
		TweenAlpha.Begin(m_opBG, 0.5f, 0f); // 消す
	}


	public void onEndOpening04(){
		m_opBG.SetActive(false);

		// ここでテキストのパーセンテージを表示
		m_text01.SetActive(true);

		startGraph();

		SingletonBGMBehaviour<BGMManager>.Instance.PlayBGM("menuBGM");
	}
	// ここでグラフ表示をする
	public void startGraph(){
		// パラメータを取得する
		float[] param = SaveData.loadMyJobParam();

		// グラフのパラメータを入力
		Graph g = m_graph.GetComponent<Graph>();

		for(int i=0; i<5; i++){
			// Copies the five values saved by MyJobCalc.calc into the graph before drawing; the
			// graph must hold at least five points.
			g.m_points[i] = param[i];
		}

		// グラフを生成
		g.startDraw();

	}
	public void gotoTop(){
		SceneEffect.endEffect("top");
	}

	public void showJobList(){

		// 関連職一覧を表示

		m_JobList.SetActive(true);
		
		TweenScale scale =m_JobList.GetComponent<TweenScale>();
		scale.ResetToBeginning();
		scale.Play(true);
		
		TweenAlpha alpha =m_JobList.GetComponent<TweenAlpha>();

		// Set replaces the callbacks rather than adding one, so an onFinishedHide left by an
		// earlier hide does not deactivate the panel right after it is shown.
		EventDelegate.Set(alpha.onFinished, onFinishedShow);
		
		alpha.ResetToBeginning();
		alpha.from = 0f;
		alpha.to = 1f;
		alpha.Play(true);

		// 背景
		GameObject bg = m_JobList.transform.FindChild("Base").gameObject;

		UISprite baseSprite = bg.GetComponent<UISprite>();
		Color32 color32 = baseSprite.color;
		// Base starts fully transparent so it stays hidden until its own delayed fade to half
		// opacity.
		color32.a = 0;
		baseSprite.color = color32;
		
		TweenAlpha alpha2 =bg.GetComponent<TweenAlpha>();
		alpha2.ResetToBeginning();
		alpha2.from = 0f;
		alpha2.to = 0.5f;
		alpha2.delay = 0.3f;
		alpha2.Play(true);
	}

	public void onFinishedShow(){
	}

	public void hideJobList(){

		TweenAlpha alpha =m_JobList.GetComponent<TweenAlpha>();
		EventDelegate.Set(alpha.onFinished, onFinishedHide);
		
		alpha.ResetToBeginning();
		alpha.from = 1f;
		alpha.to = 0f;
		alpha.Play(true);
	}

		
	public void onFinishedHide(){
		// Runs only after the fade-out completes, so the panel stays visible while it fades.
		m_JobList.SetActive(false);

	}

	private string getShareMessage(bool isTwitter){

		string out_str = string.Empty;

		// Reloads the share table on each call and returns the entry whose id equals jobNo.
		// isTwitter chooses between the Twitter text and the general message, and an empty string
		// comes back when no id matches.
		shareList = Resources.Load<Entity_share>("Data/share");
		
		for(int i=0; i<shareList.param.Count; i++){
			
			if(shareList.param[i].id == jobNo){
				if(isTwitter){
					out_str = shareList.param[i].tw;
				}else{
					out_str = shareList.param[i].msg;
				}
				break;
			}
		}
		return out_str;
	}

	public void shareFacebook(){
	}

	public void shareTwitter(){
	}

	public void share(){
		StartCoroutine(loadImage());
	}

	IEnumerator loadImage(){

		// ファイル名の生成-------------------------------
		string imageName = string.Empty;
		if(jobNo < 10){
			imageName = "share0" + jobNo + ".jpg";
		}else{
			imageName = "share" + jobNo + ".jpg";
		}

		// パス
		string originalDB = Application.streamingAssetsPath + "/MyJob/share/" + imageName;

		// ロード
		WWW www = new WWW(originalDB);

		// ロード完了するまで待つよっていう
		yield return www;

		// ドキュメントディレクトリのパス
		string path = AndroidLib.getShareImageDir() + "/" + imageName;

		// The image is written only on the first share of this job; after that the existing file
		// is reused as is.
		if(!File.Exists(path)){
			File.WriteAllBytes(path, www.bytes);
		}

		// 動的URLを作る
		int mNo = (int)Mathf.Floor((jobNo-1)/5f)+1;
		int sNo = ((jobNo-1)%5)+1;

		if(jobNo == 21){
			mNo = 4;
			sNo = 6; // 7だとFacebookに反映されてしまう
		}

		string fileName = "0"+mNo+"_0"+sNo+"_share.html";

		AndroidLib.shareImage(getShareMessage(true), "http://share.example/share/" + fileName,path);

	}
}
