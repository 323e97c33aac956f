/*
 * Rolls the daily job with MyJobCalc.calc on start, then shows the saved job's card image, using
 * the same two-digit resource naming as the result screen.
 */
using UnityEngine;

public class MyJobTest : MonoBehaviour {

	public GameObject card;

	// Use this for initialization
	void Start () {
		updateCard();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void updateCard(){
	
		MyJobCalc.calc();

		int no = SaveData.loadMyJobNo();

		string imagePath = string.Empty;
		if(no < 10){
			imagePath = "shindan0" + no;
		}else{
			imagePath = "shindan" + no;
		}
		
		UITexture t = card.GetComponent<UITexture>();
		t.mainTexture =(Texture2D) Resources.Load("shindan/" + imagePath);

	}
}
