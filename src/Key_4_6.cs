/*
 * Clears stage 4-6 when a collider tagged missile enters this trigger during play, pausing the
 * timer before the controller's gameClear.
 */
using UnityEngine;

/// <summary>
/// 4-6 玄関のカギ ミサイルが当たるとクリア
/// </summary>
public class Key_4_6 : MonoBehaviour {

	private void OnTriggerEnter2D(Collider2D c){
		if(c.gameObject.tag == "missile" && MasterController.Instance.isPlaying){
			TimerController.Instance.pause();
			GameController_4_6.Instance.gameClear();
		}
	}
}
