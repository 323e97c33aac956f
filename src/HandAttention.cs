using UnityEngine;

/// <summary>
/// ゲーム中の操作説明（手のアニメーション）
/// </summary>
public class HandAttention : MonoBehaviour {

	/// <summary>
	/// アニメーション切り替え 1:タップ 2:長押し
	/// </summary>
	public void setAnim(int no){
		GetComponent<Animator>().SetInteger("no", no);
	}

	public void hide(){
		// Destroys the whole object, so setAnim cannot be called after hide.
		Destroy(gameObject);
	}
}
