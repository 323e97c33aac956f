using UnityEngine;

public class Key_4_4 : MonoBehaviour {
	int counter = 0;
	int clearCnt = 100;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	private void OnTriggerEnter2D(Collider2D c){
		if(c.gameObject.tag == "bullet" && MasterController.Instance.isPlaying){
			Destroy(c.gameObject);
			counter++;
			// Bullets are counted only while playing; the clear fires once, on exactly the 100th
			// hit.
			if(counter == clearCnt){
				MasterController.Instance.gameClear();
				TimerController.Instance.pause();
			}
		}

	}

}
