/*
 * An item drops onto the bridge. Touching the player disables its collider, calls loadFlag and
 * starts animation 1. Touching an active bridge piece freezes its physics and sets its local
 * height to 0.03.
 */
using UnityEngine;

public class Item_3_3 : MonoBehaviour {
	
	Animator animator;
	BoxCollider2D col;
	ItemCheckInGame itemCheckInGame;
public	Animator anim;
	
	void Start () {
		col = gameObject.GetComponent<BoxCollider2D>();
		itemCheckInGame = gameObject.GetComponent<ItemCheckInGame>();
	}
	
	void OnTriggerEnter2D(Collider2D c){
		if( c.gameObject.tag == "Player" ){
			col.enabled = false;
			itemCheckInGame.loadFlag();
anim.SetInteger("no", 1);
		}
		if( c.gameObject.name == "bridge" && c.gameObject.GetComponent<Bridge_3_3>().isActive ){
			gameObject.GetComponent<Rigidbody2D>().isKinematic = true;
			Vector3 pos = transform.localPosition;
			pos.y = 0.03f;
			transform.localPosition = pos;
		}
	}
}
