/*
 * Once setStartGameFlag has been called and while playing, the player's parent paces between local
 * x -5 and 5, flipping the sprite at each edge. A tap while not diving and above y -1 starts a
 * dive toward -2.7, after which the player eases back to 0. HitArea1 kills unless the player is
 * crawling, HitArea2 always kills, and a GameClear trigger stops movement.
 */
using UnityEngine;

public class PlayerManager_3_1 : MonoBehaviour {
	
	Animator animator;

	bool isCrawling;
	bool isHitArea1;

	GameObject parentObj;
	
	GameObject worldObj;

	public GameObject gameoverEffect;

	public int ahiruCnt;
	public int checkCnt;

	static float UP_Y = 0;
	static float DOWN_Y = -2.7f;
	
	float vec;
	float targetY;
	
	public float speed = 1;

	float vx = 1;

	public bool isMoving = true;

	public bool isShowingStartWindow = true;

	bool canHelp = true;


	// Use this for initialization
	void Start () {
	
		// Requires the player to have both a parent and a grandparent in the hierarchy.
		parentObj = gameObject.transform.parent.gameObject;

		worldObj = parentObj.transform.parent.gameObject;
		animator = gameObject.GetComponent<Animator>();
	}
	
	public void setStartGameFlag(){
		Debug.Log("setStartGameFlag");
		isShowingStartWindow = false;
	}

	// Update is called once per frame
	void Update () {

			if( ! isShowingStartWindow && SingletonMonoBehaviour<MasterController>.Instance.isPlaying  )
			{

				Vector3 p = gameObject.transform.localPosition;


				if(isMoving)
				{
					// Translate defaults to the parent's own space and is scaled by deltaTime, so
					// speed is in units per second.
					parentObj.transform.Translate(Vector3.right * speed * vx * Time.deltaTime);


					Vector3 ww = parentObj.transform.localPosition;

					if(vx > 0)
					{

						// Checked after moving, so x may overshoot 5 slightly before the turn.
						if(ww.x > 5){
							vx = -1;
							
							Vector3 s = gameObject.transform.localScale;
							s.x *= -1;
							
							gameObject.transform.localScale = s;
							
						}
					}
					else
					{

						if(ww.x < -5){
							vx = 1;
							
							Vector3 s = gameObject.transform.localScale;
							s.x *= -1;
							
							gameObject.transform.localScale = s;
							
						}


					
					}


					if (Input.GetMouseButtonDown(0))
					{

						SingletonMonoBehaviour<MasterController>.Instance.tapCount();

						
						// vec -1 means diving, so taps are ignored until the dive bottoms out and
						// vec becomes 1.
						if(vec >= 0)
						{
							
							if(p.y > -1)
							{
								
								vec = -1;
							
								
															

								SingletonMonoBehaviour<SEManager>.Instance.PlaySE("se_za");



							}
						}
						else
						{

						}
					}
				}

				float x = 0;
				
				// Runs even when isMoving is false. Each frame targetY closes 1/10 of its gap to
				// -2.7 while diving, or 1/20 of its gap to 0 otherwise, and y closes 1/5 toward
				// targetY. From 0, the first dive frame gives targetY -0.27 and y -0.054.
				if(vec == -1)targetY += (DOWN_Y - targetY)/10;
				else targetY += (UP_Y - targetY)/20;
				
				p.y += (targetY - p.y) / 5;
				
				gameObject.transform.localPosition = p;				
				
				if (vec == -1 && Mathf.Abs(DOWN_Y - p.y) < 0.1f)
				{
					vec = 1;
				}
			}
	}

	public void slide(){
		Vector3 s = gameObject.transform.localScale;
		
		// Only a left-facing player (negative x scale) is flipped back and sent right.
		if(s.x < 0)
		{			
			s.x *= -1;
			gameObject.transform.localScale = s;
			vx = 1;
			
		}
		
	}
		 
	void OnTriggerEnter2D(Collider2D c) {
		if (c.gameObject.tag == "HitArea1") {
			
			print ("#HitArea1 Enter");
			isHitArea1 = true;
			
			if(!isCrawling)dead();
			
		}

		if (c.gameObject.tag == "HitArea2") {
			
			print ("#HitArea1 Enter");
			dead();
		}

		if (c.gameObject.tag == "Goal") {
			
			print ("#Goal Enter");

			goal();
			
		}

		if (c.gameObject.tag == "GameClear") {
			
			print ("#GameClear Enter");
			
			gameClear();

		}


	}
	
	void OnTriggerStay2D(Collider2D c) {

	}
	
	void OnTriggerExit2D(Collider2D c) {
		if (c.gameObject.tag == "HitArea1") {
			isHitArea1 = false;
			print ("#HitArea1 Exit");
		}
	}

	public void pause(){
		
	}
	
	public void resume(){

	}

	public void ready()
	{

		canHelp = true;

	}

	public void dead(){
		
		isMoving = false;
		
		SingletonMonoBehaviour<GameController_3_1>.Instance.gameOver();
		
		gameoverEffect.SetActive(true);
		
	}

	public void goal(){
		
	}

	public void gameClear(){
		isMoving = false;
		
	}
	
	public void gameOver(){
		isMoving = false;
	}
}
