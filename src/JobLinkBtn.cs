using UnityEngine;

/// <summary>
/// 関連職のリンクボタン 確認してからリンク先を開く
/// </summary>
public class JobLinkBtn : MonoBehaviour {
	public string link;

	void OnClick(){
		// The link is passed to the confirmation alert rather than opened here.
		SingletonAlertBehaviour<AlertLink>.Instance.onOk(link);
	}
}
