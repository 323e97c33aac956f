/*
 * Handles the shooting player. After the start window closes and while playing, each tap before
 * clearing plays a sound and spawns a bullet at shotPos under World. Can_2_5 calls setPoint for
 * each hit, and the slider shows point/90. The 90th point pauses the timer, animates the dog and
 * can, and reports game clear 1.5 seconds later.
 */
using UnityEngine;

public class PlayerManager_2_5 : MonoBehaviour {
	
	Animator animator;
	
	int counter;
	
	public bool isAttacked;
	
	bool isMoving;

	public GameObject bullet;

	GameObject helicopter;

	GameObject shotPos;

	GameObject world;

	public GameObject canSlider;
	
	UISlider slider;

	int point;

	
	Animator dogAnim;
	Animator canAnim;

	int clearPoint = 90;

	bool isClear;
	
	// Use this for initialization
	void Awake () {
	
		// Children are found by name, so renaming player, shotPos, World, 2-5_dog or 2-5_target
		// makes Awake throw a null reference.
		helicopter = transform.FindChild("player").gameObject;
		shotPos = helicopter.transform.FindChild("shotPos").gameObject;
		world = GameObject.Find("World");
		dogAnim = world.transform.FindChild("2-5_dog").gameObject.GetComponent<Animator>();
		canAnim = world.transform.FindChild("2-5_target").gameObject.GetComponent<Animator>();
		slider = canSlider.GetComponent<UISlider>();

	
		
	}

	public void shot(){

		GameObject obj = Instantiate(bullet) as GameObject ;
		
		Vector3 originPos = shotPos.transform.position;

		obj.transform.position = originPos;
		
		// Setting parent keeps the bullet's world position, and its rotation is then zeroed
		// relative to World.
		obj.transform.parent = world.transform;

		obj.transform.localRotation = Quaternion.Euler(0,0,0);

	}
	
	public bool ready(){
		
		return true;
	}
	
	public void pause(){
		isMoving = false;
		
	}
	
	public void resume(){
		isMoving = true;
	}

	public void setPoint(){
		point++;

		// Float division, so 45 points gives 0.5.
		float value = (float)point / (float)clearPoint;

		slider.value = value;

		// Exact equality fires the clear only once, even if more hits arrive.
		if(point == clearPoint)
		{
			isClear = true;

			SingletonMonoBehaviour<TimerController>.Instance.pause();
			dogAnim.SetTrigger("getfood");
			canAnim.SetTrigger("open");
			Invoke ("gameClearDelay",1.5f);
			

			Debug.Log("point" +point);
		}

	}

	public void gameOver(){
		Debug.Log("point" +point);
	}

	void gameClearDelay(){
		SingletonMonoBehaviour<MasterController>.Instance.gameClear();
	}


	public void gameClear(){
		
		SingletonMonoBehaviour<TimerController>.Instance.pause();
	}
	
	// Update is called once per frame
	void Update () {

		if( SingletonMonoBehaviour<MasterController>.Instance.isPlaying && 
		   !SingletonMonoBehaviour<GameController_2_5>.Instance.isShowingStartWindow ){
			if (Input.GetMouseButtonDown(0) && ! isClear) {
				
				SingletonMonoBehaviour<MasterController>.Instance.tapCount();
				SingletonMonoBehaviour<SEManager>.Instance.PlaySE("se_da_short");
				shot();
			}
		}

	}
}
