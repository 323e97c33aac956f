using UnityEngine;

/// <summary>
/// Final opening step. It freezes the clip and leaves for the top scene instead of advancing.
/// </summary>
public class Opening04 : MonoBehaviour {
	
	public Opening m_op;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	// ここでアニメーションが終了
	public void onEndAnimation(){
		// アニメーションを止める
		Animator anim = GetComponent<Animator>();
		anim.speed = 0; // これで止まる
		
		// オープニングシーンを終えてトップへ
		m_op.gotoTop();
	}
}
