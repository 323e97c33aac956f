/*
 *1-3教師あてゲーム プレイヤ制御
 */

using UnityEngine;

/// <summary>
/// Carries the player right at speed and eases its y toward one of two lanes. Named trigger markers
/// change the animation, a border slides the world, and goal or enemy contact reports to
/// GameController_4_4.
/// </summary>
public class PlayerManager_4_4 : MonoBehaviour {
	public float speed = 1f;
	public GameObject world;
	GameObject worldObj;
	GameObject bulletContainer;
	bool isOver = false;
	public Animator animator;
	
	Vector3 worldPos;
	int line = 0;
	float line0_y = 3.74f;
	float line1_y = 4.74f;
	float yy = 0f;
	public GameObject key;
	int bulletcounter = 0;

	public Animator lockAnim;

	public GameObject hitEffect;

	// Use this for initialization
	void Start () {
		worldObj = gameObject.transform.parent.gameObject;
		Vector3 pos = gameObject.transform.localPosition;
		yy = pos.y = line0_y;
		gameObject.transform.localPosition = pos;
		
		worldPos = Camera.main.ScreenToWorldPoint(Camera.main.gameObject.transform.position);

		bulletContainer = world.transform.FindChild("BulletContainer").gameObject;
	}
	
	void OnTriggerEnter2D(Collider2D c){
		if(isOver == false){
			if(c.gameObject.name == "pos1"){
				animator.SetInteger("no",1);
			}
			if(c.gameObject.name == "pos2"){
				animator.SetInteger("no",2);
			}
			if(c.gameObject.name == "pos3"){
				animator.SetInteger("no",3);
			}

			if(c.gameObject.tag == "StageBorder"){
				print("#StageBorder Enter");
				slideStage();
			}
			
			if(c.gameObject.tag == "goal" && MasterController.Instance.isPlaying){
				GameController_4_4.Instance.gameClear();
				isOver = true;
			}


			// isOver is set first, so later triggers are ignored. The hit effect appears at the
			// enemy's position, parented to the player.
			if(c.gameObject.tag == "enemy" && MasterController.Instance.isPlaying){
				isOver = true;
				GameController_4_4.Instance.gameOver();

				GameObject ins1 = Instantiate(hitEffect) as GameObject;
				ins1.transform.parent = transform;
				ins1.transform.position = c.transform.position;

			}
		}
	}

	public float getLine0Y(){
		return line0_y;
	}

	public float getLine1Y(){
		return line1_y;
	}
	
	public void move(){
		// Toggles the lane between 0 and 1 and sets the target y. Update then moves toward it
		// gradually.
		line = line==0?1:0;
		if(line == 0){
			yy = line0_y;
		}else{
			yy = line1_y;
		}
	}

	public void gameOver(){
	}

	public void gameClear(){
		animator.SetInteger("no",4);
		lockAnim.SetInteger("no",1);
		
		Invoke("stopAnim",2);
	}
	
	public void stopAnim(){
		animator.speed =0f;
		lockAnim.speed = 0f;
	}

	public void slideStage(){
		// The target x is absolute: -12.8 times the world's x scale, reached over 0.7 seconds.
		// Repeated border hits aim at the same x.
		iTween.MoveTo(worldObj, iTween.Hash("x", -12.8f*worldObj.transform.localScale.x, "time", 0.7f, "easetype", iTween.EaseType.easeOutCirc ));
	}

	// Update is called once per frame
	void Update () {
		if(MasterController.Instance.isPlaying && !GameController_4_4.Instance.isShowingStartWindow){
			if(!isOver){
				gameObject.transform.Translate(Vector3.right*speed*Time.deltaTime);	// player			
				Vector3 posnow = gameObject.transform.localPosition;
				// Each frame covers one fifth of the remaining gap. Going from 3.74 to 4.74, y
				// becomes 3.94, then 4.14, so the gap shrinks by 0.8 per frame.
				posnow.y += (yy-posnow.y)/5;
				gameObject.transform.localPosition = posnow;	// 滑らかに移動
			}
		}
		
	}
}
