/*
 * Drives the player's Animator. action fires the "shot" trigger, and gameClear and gameOver set
 * the integer "no" to CharaState.CLEAR or DEAD.
 */
using UnityEngine;

/// <summary>
/// 4-6 ペトリオット プレイヤ制御
/// </summary>
public class PlayerManager_4_6 : MonoBehaviour {

	private Animator animator;

	void Awake () {
		animator = gameObject.GetComponent<Animator>();
	}

	public void action(){
		animator.SetTrigger("shot");
	}

	public void gameClear(){
		animator.SetInteger("no", CharaState.CLEAR);
	}

	public void gameOver(){
		animator.SetInteger("no", CharaState.DEAD);
	}
}
