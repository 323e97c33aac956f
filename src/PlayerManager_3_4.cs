/*
 * Each frame during play after the start window, sets ship1's Rigidbody2D velocity along x. It is
 * +speed while boosted, -speed otherwise, and zero while isStop is set. pause and resume choose
 * the direction, and both clear isStop.
 */
using UnityEngine;

/// <summary>
/// 3-4 ましゅう型補給艦 プレイヤ制御 タップで加速と減速を切り替えて並走する
/// </summary>
public class PlayerManager_3_4 : MonoBehaviour {

	public float speed = 0.5f;		// 補給艦の前後の移動スピード
	/// <summary>
	/// This class only clears it.
	/// </summary>
	public bool isStop;				// マットに当たって止まっているか

	private bool isBoost = false;
	private Rigidbody2D ship;

	void Start () {
		ship = GameController_3_4.Instance.ship1.GetComponent<Rigidbody2D>();
	}

	/// <summary>
	/// 加速
	/// </summary>
	public void pause(){
		isBoost = true;
		isStop = false;
	}

	/// <summary>
	/// 減速
	/// </summary>
	public void resume(){
		isBoost = false;
		isStop = false;
	}

	void Update () {
		if(MasterController.Instance.isPlaying && !GameController_3_4.Instance.isShowingStartWindow){
			ship.velocity = isStop ? Vector2.zero : new Vector2(isBoost ? speed : -speed, 0);
		}
	}
}
