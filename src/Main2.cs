using UnityEngine;

public class Main2 : MonoBehaviour {
	public SceneEffect sceneEffect;
	
	// Use this for initialization
	void Start () {
		
	}
	
	public void onStart(){
		Debug.Log ("onStart");
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnGUI(){
		
		if (GUI.Button (new Rect (20, 40, 200, 80), "Back")) {
		}
		// Anchored 220 pixels from the right edge so the button stays on screen at any width.
		if (GUI.Button (new Rect (Screen.width-220, 20, 200, 80), "Top")) {
			gotoTop ();
		}
	}
	
	void gotoTop(){
		SceneEffect.endEffect("top");
	}
}
