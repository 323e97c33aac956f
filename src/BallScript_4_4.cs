/*
 * Moves a ball left at speed units per second while play is running, the start window is gone and
 * gameOver has not been called. Once its y drops below the negated y of the camera-derived point,
 * it destroys the warning object given through setWarning.
 */
using UnityEngine;

public class BallScript_4_4 : MonoBehaviour {
	private GameObject warning;
	private Vector3 windowPos;
	private bool isOver;

	public float speed = 1f;
	float vr = 0.1f;

	// Use this for initialization
	private void Start () {
		windowPos = Camera.main.ScreenToWorldPoint(Camera.main.gameObject.transform.position);
	}
	
	public void setWarning(GameObject _warning){
		warning = _warning;
	}
	
	private void removeWarning(){
		Destroy(warning);
	}
	
	// Update is called once per frame
	void Update () {
		if(!isOver && MasterController.Instance.isPlaying && !GameController_4_4.Instance.isShowingStartWindow){
			gameObject.transform.Translate(Vector3.left*speed*Time.deltaTime);

			// warning
			if(warning){
				if(-windowPos.y > gameObject.transform.position.y){
					removeWarning();
				}
			}
		}
	}

	private void remove(){
	}

	public void gameOver(){
		isOver = true;
	}
}
