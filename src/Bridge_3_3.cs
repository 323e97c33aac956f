/*
 * A bridge piece that starts hidden: show makes it visible and marks it active, and isSafe reports
 * whether it is visible.
 */
using UnityEngine;

public class Bridge_3_3 : MonoBehaviour {
	
	private SpriteRenderer renderer;
	public bool isActive;
	// Use this for initialization
	void Start () {
		renderer = gameObject.GetComponent<SpriteRenderer>();
		renderer.enabled = false;
	}
	
	public void show () {
		renderer.enabled = true;
		isActive = true;
	}
	
	public bool isSafe () {
		return renderer.enabled;
	}
}
