/*
 * Moves and zooms an orthographic camera with the mouse. Dragging pans by the pointer's pixel
 * change turned into world units, and the scroll wheel changes orthographicSize.
 */
using UnityEngine;

/// <summary>
/// デバッグ用カメラ操作 ドラッグで移動、ホイールでズーム
/// </summary>
public static class CameraControl {

	const float ZOOM_SPEED = 2f;
	const float MIN_SIZE = 1f;

	static Vector3 lastMousePos;

	public static void cameraMove(Camera cam){
		if(Input.GetMouseButtonDown(0)){
			lastMousePos = Input.mousePosition;
		}
		if(Input.GetMouseButton(0)){
			//画面1ピクセルあたりの移動量
			float unit = cam.orthographicSize * 2 / Screen.height;
			// The pixel size is orthographicSize * 2 / Screen.height: with size 5 on a
			// 1000-pixel-high screen, a 100-pixel drag moves the camera 1 unit the other way.
			cam.transform.position -= (Input.mousePosition - lastMousePos) * unit;
			lastMousePos = Input.mousePosition;
		}
	}

	public static void cameraZoom(Camera cam){
		float scroll = Input.GetAxis("Mouse ScrollWheel");
		if(scroll != 0){
			// Clamped so the size never goes below 1.
			cam.orthographicSize = Mathf.Max(MIN_SIZE, cam.orthographicSize - scroll * ZOOM_SPEED);
		}
	}
}
