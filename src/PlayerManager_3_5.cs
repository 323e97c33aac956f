/*
 * Sets the player's Animator integer "no" to CharaState.WORK on action and to CharaState.CLEAR on
 * gameClear, using the Animator cached in Awake.
 */
using UnityEngine;

/// <summary>
/// 3-5 衛星可搬局装置 プレイヤ制御
/// </summary>
public class PlayerManager_3_5 : MonoBehaviour {

	private Animator animator;

	void Awake () {
		animator = gameObject.GetComponent<Animator>();
	}

	public void action(){
		animator.SetInteger("no", CharaState.WORK);
	}

	public void gameClear(){
		animator.SetInteger("no", CharaState.CLEAR);
	}
}
