/*
 * Shows a countdown as three digit sprites, each named timer_num followed by its digit, and hides
 * or shows the window by moving it vertically.
 */
using UnityEngine;

/// <summary>
/// 残り時間の表示ウィンドウ
/// </summary>
public class TimerWindow : MonoBehaviour {

	//画面内と画面外の表示位置
	const float FRAME_IN_Y = 280f;
	const float FRAME_OUT_Y = 420f;

	//数字のスプライト 10の位、1の位、小数第1位
	public UISprite[] m_numbers;

	public void setTime(int t10, int t1, int m10){
		m_numbers[0].spriteName = "timer_num" + t10;
		m_numbers[1].spriteName = "timer_num" + t1;
		m_numbers[2].spriteName = "timer_num" + m10;
	}

	/// <summary>
	/// 画面外へ（非アクティブにするとSendMessageが届かないので位置で隠す）
	/// </summary>
	public void setFrameOut(){
		setY(FRAME_OUT_Y);
	}

	public void setFrameIn(){
		setY(FRAME_IN_Y);
	}

	private void setY(float y){
		Vector3 pos = transform.localPosition;
		// Only y changes; x and z keep their current values.
		pos.y = y;
		transform.localPosition = pos;
	}
}
