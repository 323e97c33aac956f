using UnityEngine;

public class HitEffect_2_5 : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Invoke uses scaled time, so the object removes itself after 0.25 s of game time.
		Invoke("destroy", 0.25f);
	}
	
	void destroy() {

		Destroy(gameObject);
	}
}
