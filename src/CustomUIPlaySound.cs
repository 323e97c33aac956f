/*
 * On each NGUI click, plays the named sound effect through the SEManager singleton if the saved SE
 * flag is on.
 */
using UnityEngine;

/// <summary>
/// ボタンのクリック音（クリック時のSE設定がOFFなら鳴らさない）
/// </summary>
public class CustomUIPlaySound : MonoBehaviour {
	//クリック時のSE名
	public string seName = "se_btn";

	/// <summary>
	/// SE設定の変更を反映
	/// </summary>
	public void updateBtnSE(){
		// Makes SEManager reread its setting after the flag changes.
		SingletonMonoBehaviour<SEManager>.Instance.updateSound();
	}

	void OnClick(){
		if(SaveData.loadSEFlag()){
			SingletonMonoBehaviour<SEManager>.Instance.PlaySE(seName);
		}
	}
}
