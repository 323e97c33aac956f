using UnityEngine;

public class GameStage : MonoBehaviour {
		
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

	}
	
	void OnGUI ()
	{
		// A 200 by 100 button at x 20, y 40 loads the ending scene.
		if (GUI.Button (new Rect (20, 40, 200, 100), "Clear")) {
			gotoEnding();
		}
	}
	
	private void gotoEnding(){
		Application.LoadLevel ("game_story_ending");
	}
	
}
