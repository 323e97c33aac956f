/*
 * Turns a 2D physics body to face its velocity every frame. Its sprite stays hidden until the
 * second Update, so the first frame's orientation is never seen. gameOver puts the body to sleep
 * and freezes the rotation.
 */
using UnityEngine;

/// <summary>
/// ロケットが飛んでいる時に進行方向を向く機能
/// </summary>

public class RocketScript : MonoBehaviour {

	private float eulerZ;

	private SpriteRenderer render;

	private int cnt;

	private bool isOver = false;

	// Use this for initialization
	void Start () {
		render = gameObject.GetComponent<SpriteRenderer>();
		render.enabled = false;
	}

	public void gameOver(){
		isOver = true;
		rigidbody2D.Sleep();
	}
	

	// Update is called once per frame
	void Update () {
		// ゲームオーバー時ではない時
		// 進行方向を向かせる

		if(!isOver){
			if(cnt < 2){
				cnt++;
			}


			float velocityX = gameObject.rigidbody2D.velocity.x;
			float velocityY = gameObject.rigidbody2D.velocity.y;
			
			// Unityの度法にそって回転させる処理
			eulerZ = Mathf.Atan2 (velocityY, velocityX) * 180 / Mathf.PI;
			
			gameObject.transform.localRotation = Quaternion.Euler(0f, 0f, eulerZ);
			
			if(!render.enabled && cnt == 2){
				render.enabled = true;
			}

		}
	}
}
