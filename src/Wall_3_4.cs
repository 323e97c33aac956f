/*
 * On its first 2D collision, moves the wall to a fixed local position and, 0.1 seconds later, adds
 * a Wall_mattress_3_4 component; init makes every later collision do nothing here.
 */
using UnityEngine;

public class Wall_3_4 : MonoBehaviour {

    bool init = true;

	void Start () {
	    
	}
    
    private void moveWall() {
        this.gameObject.transform.localPosition = new Vector3(-6.37f, -0.14f, -5f);
    }

    void OnCollisionEnter2D (Collision2D c) {
        if(init) {
            init = false;
            moveWall();
            Invoke("addScript", 0.1f);
        }
    }

    private void addScript() {
        this.gameObject.AddComponent<Wall_mattress_3_4>();
    }
}
