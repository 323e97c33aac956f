using UnityEngine;

/// <summary>
/// Title animation. Animation events call se01 to se03 for the title sounds, and onEndAnimation
/// freezes the last frame.
/// </summary>
public class TopAnim : MonoBehaviour {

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
	}

	public void se01(){
		SingletonMonoBehaviour<SEManager>.Instance.PlaySE("se_title01");
	}
	public void se02(){
		SingletonMonoBehaviour<SEManager>.Instance.PlaySE("se_title02");
	}

	public void se03(){
		SingletonMonoBehaviour<SEManager>.Instance.PlaySE("se_title03");
	}
}
