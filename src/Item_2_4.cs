/*
 * On player contact, plays the get animation, disables its BoxCollider2D so the item triggers only
 * once, and calls loadFlag on the ItemCheckInGame beside it.
 */
using UnityEngine;

public class Item_2_4 : MonoBehaviour {

	Animator animator;
	BoxCollider2D col;
	ItemCheckInGame itemCheckInGame;
	// Use this for initialization
	void Start () {
		animator = gameObject.GetComponent<Animator>();
		col = gameObject.GetComponent<BoxCollider2D>();	
		itemCheckInGame = gameObject.GetComponent<ItemCheckInGame>();
	}

	void OnTriggerEnter2D(Collider2D c){

		if(c.gameObject.tag == "Player")
		{
			
			animator.SetTrigger("get");
			col.enabled = false;
			
			itemCheckInGame.loadFlag();
			
		
		}
		
	}
}
