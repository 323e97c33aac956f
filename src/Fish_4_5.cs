/*
 * A fish swims right each frame once the start window closes, until gameover is called. Touching a
 * "Fisher"-tagged collider ends the game. While it overlaps a "Player"-tagged collider, found is
 * true. A hit() call during that overlap makes the fish eat and adds one to the controller's
 * count.
 */
using UnityEngine;

public class Fish_4_5 : MonoBehaviour {
	const int forward = 0;
	const int eating = 1;
	const int back = 2;
	Animator animator;
	int state;
	private bool alive = true;
	BoxCollider2D collider;
	bool found = false;
	bool isMoving = true;
	bool isOver = false;

	public float speed = 3f;

	// Use this for initialization
	void Start () {
		animator = gameObject.transform.FindChild("4-5_fish").gameObject.GetComponent<Animator>();
		state = forward;

		collider = gameObject.GetComponent<BoxCollider2D>();
}

	void OnTriggerEnter2D(Collider2D c){
		if( c.gameObject.tag == "Fisher"){
			GameController_4_5.Instance.gameOver();
		}
		
		if( c.gameObject.tag == "Player"){
			found = true;
		}
	}
	
	void OnTriggerExit2D(Collider2D c){
		if( c.gameObject.tag == "Player"){
			found = false;
		}
	}

	/// <summary>
	/// The alive flag lets each fish count only once. Disabling the collider also stops any further
	/// trigger events from this fish.
	/// </summary>
	public void hit(){
		if(alive){
			if(found){
				animator.SetInteger("no",1);
				state = eating;
				collider.enabled = false;
				GameController_4_5.Instance.countUp();
				alive = false;
			}
		}
	}

	public void gameover(){
		isOver = true;
	}

	// Update is called once per frame
	void Update () {
		if( !GameController_4_5.Instance.isShowingStartWindow&&!isOver){
			switch(state){
			case forward:
				gameObject.transform.Translate(Vector3.right*speed*Time.deltaTime);	// 移動
				break;
			case eating:
				break;
			case back:
				gameObject.transform.Translate(Vector3.left*speed*Time.deltaTime);	// 移動
				break;
			}
		}
	}
}
