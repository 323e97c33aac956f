/*
 * Moves the panel to local x 0 or -400, keeping its y and z.
 */
using UnityEngine;

/// <summary>
/// ステージ情報パネル 説明中は中央、プレイ中は左に置く
/// </summary>
public class StageInfoPanel : MonoBehaviour {

	const float LEFT_X = -400f;

	public void setCenter(){
		setX(0f);
	}

	public void setLeft(){
		setX(LEFT_X);
	}

	private void setX(float x){
		Vector3 pos = transform.localPosition;
		pos.x = x;
		transform.localPosition = pos;
	}
}
