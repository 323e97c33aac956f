using UnityEngine;

public class Opening : MonoBehaviour {

	public System.Collections.Generic.List<GameObject> opList;

	int pageNo;
	// Use this for initialization
	void Start () {

		TempData.lastScene = "opening";

		// All pages start hidden; the first one appears only after the fade-in ends.
		for(int i=0; i<opList.Count; i++){
			opList[i].SetActive(false);
		}

		// BGM
		SingletonBGMBehaviour<BGMManager>.Instance.PlayBGM("OPBGM");

		SceneEffect.startEffect (onFinishStartEffect);

		print(GoogleAnalyticsKey.OPENING);

		SingletonMonoBehaviour<GoogleAnalyticsController>.Instance.TrackView(GoogleAnalyticsKey.OPENING);

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void onFinishStartEffect(){
		// pageNo starts at 0, so the first call shows the first page.
		opList[pageNo].SetActive(true);
	}

	// ここで次の開始ページを表示する
	// 次のアニメーションを再生する
	public void gotoNext(){
		// 1つ前を消す
		Destroy(opList[pageNo]);
		
		// 次のページ
		pageNo++;
		
		// 全てのページが終了したら
		if(pageNo == opList.Count){
			// 終了
			gotoTop();
		}else{
			// 次の演出を表示
			opList[pageNo].SetActive(true);
		}
	}

	// トップに戻る
	public void gotoTop(){
		// メニューに戻る
		SceneEffect.endEffect("top");
	}
}
