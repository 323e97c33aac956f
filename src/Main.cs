/*
 * Each frame, Escape leads to the top scene, CameraControl moves and zooms the camera, and a
 * pending async load is released once its progress reaches 0.9. Only the Top button acts.
 */
using UnityEngine;

public class Main : MonoBehaviour {
	
	public SceneEffect sceneEffect;
	
	private AsyncOperation async;
	
	// Use this for initialization
	void Start () {
		
	}
	
	public void onStart(){
		Debug.Log ("onStart");
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKey (KeyCode.Escape)) {
			gotoTop ();
		}
		CameraControl.cameraMove (camera);
		CameraControl.cameraZoom (camera);
		
		if(async != null){
			Debug.Log(async.progress);
			// Unity holds progress at 0.9 while allowSceneActivation is false, so this threshold
			// releases the load.
			if(async.progress >= 0.9f){
				async.allowSceneActivation = true;
			}
		}
	}
	
	void OnGUI(){
		if (GUI.Button (new Rect (20, 20, 200, 80), "Next")) {
		}

		if (GUI.Button (new Rect (Screen.width-220, 20, 200, 80), "Top")) {
			gotoTop ();
		}
		if (GUI.Button (new Rect (20, 200, 200, 80), "Additive")) {
		}
		if (GUI.Button (new Rect (20, 300, 200, 80), "Unload")) {
		}
	}
	
	void gotoTop(){
		SceneEffect.endEffect("top");
	}
}
