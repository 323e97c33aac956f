/*
 * Shrinks the object to 90% scale while NGUI reports a press, and sets unit scale on release.
 */
using UnityEngine;

/// <summary>
/// ボタン 押している間は少し縮める
/// </summary>
public class Btn : MonoBehaviour {
	const float PRESS_SCALE = 0.9f;

	void OnPress(bool isPressed){
		transform.localScale = isPressed ? Vector3.one * PRESS_SCALE : Vector3.one;
	}
}
