/*
 * Adds one to PlayerManager_3_1.checkCnt on each player entry and calls GameController_3_1's game
 * over once checkCnt exceeds ahiruCnt, e.g. on the second entry when ahiruCnt is 1.
 */
using UnityEngine;

public class CheckPoint_3_1 : MonoBehaviour {

	PlayerManager_3_1 playerScript;
	
	// Use this for initialization
	void Start () {
		 playerScript = GameObject.FindWithTag("Player").GetComponent<PlayerManager_3_1>();
	}
	
	void OnTriggerEnter2D(Collider2D c) {
		if (c.gameObject.tag == "Player") {

			playerScript.checkCnt++;

			if(playerScript.ahiruCnt < playerScript.checkCnt)
			{
				SingletonMonoBehaviour<GameController_3_1>.Instance.gameOver();
				
			}
			
		}
		
	}
}
