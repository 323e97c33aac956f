/*
 * Destroys every object entering its 2D trigger, regardless of tag.
 */
using UnityEngine;

public class Remover_2_5 : MonoBehaviour {

	void OnTriggerEnter2D(Collider2D c){
		Destroy(c.gameObject);
	}
}
