/*
 * Counts the Fish_4_5 objects found at Awake into FISH_NUM. Each action fires the "light" trigger
 * and calls hit on every active Fish_4_5 found at that moment.
 */
using UnityEngine;

/// <summary>
/// 4-5 P-1哨戒機 プレイヤ制御 タップでライトを照らし、ライトの中の魚を見つける
/// </summary>
public class PlayerManager_4_5 : MonoBehaviour {

	public int FISH_NUM;	// 見つける魚の数

	private Animator animator;

	void Awake () {
		animator = gameObject.GetComponent<Animator>();
		FISH_NUM = FindObjectsOfType(typeof(Fish_4_5)).Length;
	}

	public void startAnim(){
		animator.SetInteger("no", 1);
	}

	/// <summary>
	/// ライトを照らす ライトの中の魚が見つかる
	/// </summary>
	public void action(){
		animator.SetTrigger("light");
		foreach(Fish_4_5 fish in FindObjectsOfType(typeof(Fish_4_5))){
			fish.hit();
		}
	}

	public void gameOver(){
		// Speed 0 freezes the Animator on its current frame without changing its state.
		animator.speed = 0f;
	}
}
