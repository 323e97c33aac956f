/*
 * Holds the parts of the game-over label and hides them all on Awake; each start method switches
 * one part on. startText shows the time-up text or the zannen text, depending on isTimeup.
 */
using UnityEngine;

public class GameOverLabel : MonoBehaviour {


	private GameObject line;
	private GameObject ase1;
	private GameObject ase2;
	private GameObject zannen;
	private GameObject timeup;
	/// <summary>
	/// Set by GameOverWindow.setText from TimerController.timeup, and read only when startText
	/// runs.
	/// </summary>
	public bool isTimeup;


	void Awake(){
		line = base.gameObject.transform.FindChild("line").gameObject;
		ase1 = base.gameObject.transform.FindChild("ase1").gameObject;
		ase2 = base.gameObject.transform.FindChild("ase2").gameObject;
		zannen = base.gameObject.transform.FindChild("zannen").gameObject;
		timeup = base.gameObject.transform.FindChild("timeup").gameObject;
		line.SetActive(false);
		ase1.SetActive(false);
		ase2.SetActive(false);
		zannen.SetActive(false);
		timeup.SetActive(false);
	}

	public void startLine(){
		line.SetActive(true);
	}

	public void startAse1(){
		ase1.SetActive(true);
	}

	public void startAse2(){
		ase2.SetActive(true);
	}

	public void startText(){
		if(isTimeup){
			startTimeUp();
		}else{
			startZannen();
		}	
	}

	private void startZannen(){
		zannen.SetActive(true);
	}

	private void startTimeUp(){
		timeup.SetActive(true);
	}
}
