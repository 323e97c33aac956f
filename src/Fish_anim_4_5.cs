using UnityEngine;

public class Fish_anim_4_5 : MonoBehaviour {
	GameObject parent;

	// Use this for initialization
	void Start () {
		// Needs a parent transform; on a root object this throws in Start.
		parent = gameObject.transform.parent.gameObject;
	}

	public void hide(){
	}
}
