/*
 * Flies the player right while play runs and the start window is hidden, easing its height toward
 * the base or the dodge level each frame. On trigger contact, enemy pauses the timer and calls the
 * controller's gameOver, and goal calls gameClear. launcher asks the controller for a shot from
 * below. Once isOver is set, movement and trigger handling stop.
 */
using UnityEngine;

/// <summary>
/// 1-3 F-2戦闘機 プレイヤ制御 右へ飛び、タップで上下に回避する
/// </summary>
public class PlayerManager_1_3 : MonoBehaviour
{
	private Animator animator;
	public float speed = 1f;                       // 移動スピード
	public float dodgeHeight = 1.2f;               // 回避の高さ

	private float baseY;
	private bool isDodge = false;
	private bool isOver = false;

	void Start ()
	{
		animator = this.gameObject.GetComponent<Animator>();
		// The starting height becomes the base that the dodge eases back to.
		baseY = this.gameObject.transform.localPosition.y;
	}

	void OnTriggerEnter2D(Collider2D c)
	{
		if(isOver || !SingletonMonoBehaviour<MasterController>.Instance.isPlaying) return;

		if(c.gameObject.tag == "enemy")
		{
			isOver = true;
			SingletonMonoBehaviour<TimerController>.Instance.pause();
			SingletonMonoBehaviour<GameController_1_3>.Instance.gameOver();
		}
		if(c.gameObject.tag == "goal")
		{
			isOver = true;
			SingletonMonoBehaviour<GameController_1_3>.Instance.gameClear();
		}
		//下から障害物を飛ばす
		if(c.gameObject.tag == "launcher")
		{
			SingletonMonoBehaviour<GameController_1_3>.Instance.LaunchUpsideShot();
		}
	}

	/// <summary>
	/// タップで回避
	/// </summary>
	public void pause(){
		// Each call toggles between the base level and the raised level.
		isDodge = !isDodge;
	}

	public void gameClear(){
		isOver = true;
		SingletonMonoBehaviour<TimerController>.Instance.pause();
		animator.SetInteger("no", CharaState.CLEAR);
	}

	public void gameOver(){
		isOver = true;
		animator.SetInteger("no", CharaState.DEAD);
	}

	void Update ()
	{
		if(SingletonMonoBehaviour<MasterController>.Instance.isPlaying && !SingletonMonoBehaviour<GameController_1_3>.Instance.isShowingStartWindow && !isOver)
		{
			this.gameObject.transform.Translate(Vector3.right * speed * Time.deltaTime);
			Vector3 pos = this.gameObject.transform.localPosition;
			// Moves a fifth of the remaining gap per frame. With base 0 and dodge 1.2, y goes 0,
			// 0.24, 0.432 and so on toward 1.2.
			pos.y += ((isDodge ? baseY + dodgeHeight : baseY) - pos.y) / 5;
			this.gameObject.transform.localPosition = pos;	// 滑らかに移動
		}
	}
}
