/*
 * Once Wall_3_4 adds this component, collisions set PlayerManager_3_4.isStop when the wall is
 * ready. A wall named "Wall3" starts not ready and only becomes ready two seconds after press
 * moves it with iTween; every other wall is ready from Start.
 */
using UnityEngine;

public class Wall_mattress_3_4 : MonoBehaviour {

    PlayerManager_3_4 player;
    GameObject worldObj;
    bool isReady;

	// Use this for initialization
	void Start () {

        player = GameObject.FindWithTag("Player").GetComponent<PlayerManager_3_4>();
        worldObj = GameObject.Find("World");

        if( this.gameObject.name == "Wall3" ) {
            
        }else {
            isReady = true;
        }

	}

    public void press() {

        if (this.gameObject.name == "Wall3")
        {
            // The target x is -6.07 scaled by World's x scale; on walls with other names press
            // does nothing.
            iTween.MoveTo(this.gameObject, iTween.Hash("x", (-6.07) * worldObj.transform.localScale.x, "time", 2f, "easetype", iTween.EaseType.easeOutCirc));
            Invoke("setReady", 2f);
        }

       
    }

    private void setReady() {
        isReady = true;
    }

    void OnCollisionEnter2D( Collision2D c ) {

        if(isReady) {
            // Start is called here if a collision arrives before it has run, so that player is
            // set.
            if( player == null ) {
                Start();
            }
            player.isStop = true;
        }
    }
}
