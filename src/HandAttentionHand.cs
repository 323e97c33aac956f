using UnityEngine;

public class HandAttentionHand : MonoBehaviour {
	
	private GameObject parent;

	// Use this for initialization
	void Start () {
		parent = this.gameObject.transform.parent.gameObject;
	}

	/// <summary>
	/// ゲーム中説明パネルを親を通して非表示にする
	/// </summary>
	public void hideParent(){
		// parent is cached in Start, so this must not be called before Start has run.
		parent.GetComponent<HandAttention> ().hide ();
	}
}
