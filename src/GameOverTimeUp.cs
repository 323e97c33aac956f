/*
 * Reveals five time-up characters: Awake finds the children timeup1 to timeup5 and hides them, and
 * each startCharN switches one on, so the caller sets the order and timing.
 */
using UnityEngine;

public class GameOverTimeUp : MonoBehaviour {

	
	private GameObject char1;
	private GameObject char2;
	private GameObject char3;
	private GameObject char4;
	private GameObject char5;

	
	void Awake(){
		char1 = base.gameObject.transform.FindChild("timeup1").gameObject;
		char2 = base.gameObject.transform.FindChild("timeup2").gameObject;
		char3 = base.gameObject.transform.FindChild("timeup3").gameObject;
		char4 = base.gameObject.transform.FindChild("timeup4").gameObject;
		char5 = base.gameObject.transform.FindChild("timeup5").gameObject;
		char1.SetActive(false);
		char2.SetActive(false);
		char3.SetActive(false);
		char4.SetActive(false);
		char5.SetActive(false);
	}
	

	/// <summary>
	/// These methods only activate their character; nothing here hides a character again after
	/// Awake.
	/// </summary>
	public void startChar1(){
		char1.SetActive(true);
	}
	
	public void startChar2(){
		char2.SetActive(true);
	}
	
	public void startChar3(){
		char3.SetActive(true);
	}
	
	public void startChar4(){
		char4.SetActive(true);
	}
	
	public void startChar5(){
		char5.SetActive(true);
	}

}
