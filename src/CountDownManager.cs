/*
 * Plays the countdown and start sound effects, and sends StartLabelAnimation to the parent object,
 * which in GameStartWindow swaps the countdown for the start label.
 */
using UnityEngine;


public class CountDownManager : MonoBehaviour {

	public void showStartLabel(){
		GameObject gswin = base.gameObject.transform.parent.gameObject;
		gswin.SendMessage("StartLabelAnimation");
		startSE();
	}

	public void countdownSE(){
		SingletonMonoBehaviour<SEManager>.Instance.PlaySE("se_count");
	}

	private void startSE () {		
		SingletonMonoBehaviour<SEManager>.Instance.PlaySE("se_start");
	}
}
