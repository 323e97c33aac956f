/*
 * Once hideStartWindow sets it flying, moves the transport right and up or down, and changeVec
 * flips the vertical direction. Enemy contact calls the controller's gameOver. Reaching the goal
 * pauses the timer and calls MasterController.gameClear directly. isOver stops movement and
 * further triggers.
 */
using UnityEngine;

/// <summary>
/// 2-4 C-130H輸送機 プレイヤ制御 右へ飛び、タップで上昇と下降を切り替える
/// </summary>
public class PlayerManager_2_4 : MonoBehaviour {

	public float speed = 1f;			// 移動スピード
	public float climbSpeed = 0.8f;		// 上昇・下降スピード

	private bool isFlying = false;
	private bool isUp = true;
	private bool isOver = false;

	public void hideStartWindow(){
		isFlying = true;
	}

	public void changeVec(){
		isUp = !isUp;
	}

	void OnTriggerEnter2D(Collider2D c){
		if(isOver || !MasterController.Instance.isPlaying) return;

		if(c.gameObject.tag == "enemy"){
			isOver = true;
			GameController_2_4.Instance.gameOver();
		}
		if(c.gameObject.tag == "goal"){
			isOver = true;
			TimerController.Instance.pause();
			MasterController.Instance.gameClear();
		}
	}

	void Update () {
		if(isFlying && !isOver && MasterController.Instance.isPlaying){
			// With speed 1 and climbSpeed 0.8, the transport moves 1 unit right and 0.8 up or down
			// per second.
			Vector3 vec = Vector3.right * speed + Vector3.up * (isUp ? climbSpeed : -climbSpeed);
			gameObject.transform.Translate(vec * Time.deltaTime);
		}
	}
}
