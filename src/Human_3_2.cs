/*
 * Sets the Animator integer "no" to pick this crew member's pose: 0 normal, 1 good, 2 bad, 3
 * pickup. The methods use the Animator that Awake caches.
 */
using UnityEngine;

/// <summary>
/// 3-2 隊員のアニメーション切り替え
/// </summary>
public class Human_3_2 : MonoBehaviour {

	private Animator animator;

	void Awake () {
		animator = gameObject.GetComponent<Animator>();
	}

	public void normal(){
		animator.SetInteger("no", 0);
	}

	public void good(){
		animator.SetInteger("no", 1);
	}

	public void bad(){
		animator.SetInteger("no", 2);
	}

	public void pickup(){
		animator.SetInteger("no", 3);
	}
}
