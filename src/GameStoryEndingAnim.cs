using UnityEngine;

/// <summary>
/// Animation-event receiver for the ending character. m must point at the scene's GameStoryEnding.
/// </summary>
public class GameStoryEndingAnim : MonoBehaviour {

	public GameStoryEnding m;

	public UISprite m_chara;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// ミッションクリアSE再生
	/// </summary>
	public void startSE01(){
		SingletonMonoBehaviour<SEManager>.Instance.PlaySE ("se_missionclear");
	}
	
	/// <summary>
	/// ミッションクリアモーション表示
	/// </summary>
	public void changeChara(){
		m_chara.spriteName = "game_ending_chara02";
	}
	
	/// <summary>
	/// キャラアニメーション終了
	/// </summary>
	public void onEnd(){
		//再生を行わなくするため、Animatorを削除する
		Destroy(this.GetComponent<Animator>());
		// The Animator was removed just above, so the clip cannot replay and call onEnd a second
		// time.
		m.checkCollection ();
	}
}
