/*
 * Drives the job diagnosis screen. Start reads whether the test was taken before and whether
 * MyJobCalc.calc reports a changed result, prepares the result data, and picks which layer and
 * music to show. When the scene's opening effect finishes, onFinishStartEffect either starts the
 * result graph or reveals the result layer with a sound effect. It then saves the taken flag.
 * showResult and gotoTop are public entry points.
 */
using UnityEngine;
using System.Security;



/// <summary>
/// マイ職業クラス
/// </summary>
public class MyJob : MonoBehaviour
{
	public GameObject m_startLayer;
	public GameObject m_resultLayer;
	public GameObject m_JobList;

	private bool atentionFlag;	//試験受けたか
	private bool updateFlag = false;  //前回の結果と番号が異なるか（漸増アニメするか）

	/// <summary>
	/// 開始
	/// </summary>
	private void Start ()
	{
		atentionFlag = SaveData.loadShindanAttentionFlag ();	//保存された試験受けたかどうかを取ってくる
		// Its return value decides whether the result layer shows at once or is revealed only
		// after the opening effect.
		updateFlag = updateMyJobNo();	//前回の結果と番号が異なるか（漸増アニメするか）

		MyJobResult myJobResult = m_resultLayer.GetComponent<MyJobResult> ();
		myJobResult.setJob ();  //結果データを開始する

		// 診断済みのとき
		if (atentionFlag) {
			// 前回の結果と同じ
			if (!updateFlag) {
				m_resultLayer.SetActive (true);
				m_resultLayer.GetComponent<MyJobResult> ().fix ();
				SingletonBGMBehaviour<BGMManager>.Instance.PlayBGM ("menuBGM");
			} else {
				m_resultLayer.SetActive (false);
				SingletonBGMBehaviour<BGMManager>.Instance.PlayBGM (string.Empty);
			}
			m_startLayer.SetActive (false);
			m_JobList.SetActive (false);

		} else {
			m_startLayer.SetActive (true);
			m_resultLayer.SetActive (false);
			m_JobList.SetActive (false);
			SingletonBGMBehaviour<BGMManager>.Instance.PlayBGM (string.Empty);
		}

		SceneEffect.startEffect (onFinishStartEffect);

		print (GoogleAnalyticsKey.SHINDAN);
		SingletonMonoBehaviour<GoogleAnalyticsController>.Instance.TrackView (GoogleAnalyticsKey.SHINDAN);
	}
	
	/// <summary>
	/// 更新
	/// </summary>
	private void Update ()
	{

	}

	/// <summary>
	/// マイ職業を計算し、前回の結果と異なるかどうかを返す
	/// </summary>
	private bool updateMyJobNo()
	{
		return MyJobCalc.calc();
	}

	/// <summary>
	/// 開始演出が終わった時の処理
	/// </summary>
	private void onFinishStartEffect ()
	{
		// Covers the same cases as Start. First-time users get nothing here, but the flag below is
		// still saved, so the next visit counts as taken.
		if (atentionFlag) {
			if (!updateFlag) {
				m_resultLayer.GetComponent<MyJobResult> ().startGraph ();
			} else {
				m_resultLayer.SetActive (true);
				SingletonMonoBehaviour<SEManager>.Instance.PlaySE ("se_myjob_op");
			}
		}
		SaveData.saveShindanAttentionFlag (true);
	}

	/// <summary>
	/// リザルト表示
	/// </summary>
	public void showResult ()
	{
		m_startLayer.SetActive (false);
		m_resultLayer.SetActive (true);
		SingletonBGMBehaviour<BGMManager>.Instance.PlayBGM (string.Empty);
		SingletonMonoBehaviour<SEManager>.Instance.PlaySE ("se_myjob_op");
	}

	/// <summary>
	/// トップに戻る
	/// </summary>
	public void gotoTop ()
	{
		SceneEffect.endEffect ("top");
	}
}
