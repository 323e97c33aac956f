using UnityEngine;

/// <summary>
/// ボタンのクリック音（SE設定がOFFなら鳴らさない）
/// </summary>
public class CustomUIPlaySound : MonoBehaviour {
	//クリック時のSE名
	public string seName = "se_btn";
	//SEをONにするかどうか
	bool SE_On;

	void Awake(){
		SE_On = SaveData.loadSEFlag();
	}

	/// <summary>
	/// SE設定の変更を反映
	/// </summary>
	public void updateBtnSE(){
		SE_On = SaveData.loadSEFlag();
		SingletonMonoBehaviour<SEManager>.Instance.updateSound();
	}

	void OnClick(){
		if(SE_On){
			SingletonMonoBehaviour<SEManager>.Instance.PlaySE(seName);
		}
	}
}
