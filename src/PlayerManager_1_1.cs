/*
 * Controls the stage 1-1 player: while the start window is closed, the game is playing and
 * isMoving holds, it moves its parent right and turns a press into the crawl animation and a
 * release into a jump with a sound. Trigger tags decide the outcome: HitArea2 always kills,
 * HitArea1 kills unless the button is held and also kills a jump made inside it, StageBorder
 * slides the world, and GameClear stops the player and reports to GameController_1_1.
 */
using UnityEngine;

public class PlayerManager_1_1 : MonoBehaviour
{

	private Animator animator;                     // UnityEngine.Animatorへの参照
	private Vector2 direction;                     // 移動方向

	public float speed = 1f;                       // 移動スピード

	private bool isCrawling = false;						//ハイハイをするか
	private bool isHitArea1 = false;						//HitArea1にいるか

	public GameObject gameoverEffect;

	private GameObject parentObj;
	private GameObject worldObj;

	public bool isMoving = true;
	void Start ()
	{
		parentObj = this.gameObject.transform.parent.gameObject;
		// worldObj is the grandparent, the object that slideStage tweens.
		worldObj = parentObj.transform.parent.gameObject;
		animator = this.gameObject.GetComponent<Animator>();
	}


	void Update ()
	{
		if(   !SingletonMonoBehaviour<GameController_1_1>.Instance.isShowingStartWindow 
			&& SingletonMonoBehaviour<MasterController>.Instance.isPlaying
			&& isMoving	)
		{
			//画面スクロール
			parentObj.transform.Translate(Vector3.right * speed * Time.deltaTime);
			
			//マウスクリック状態で、モード切り替え
			if(Input.GetMouseButtonDown(0))
			{
				SingletonMonoBehaviour<MasterController>.Instance.tapCount ();
				// isCrawling mirrors the button being held, which is what lets the player pass
				// HitArea1.
				isCrawling = true;
				crawl();
				
				print ("#down");
			}
			if(Input.GetMouseButtonUp(0))
			{
				isCrawling = false;
				jump();
				
				print ("#up");
			}	
		}
	}
	void OnTriggerEnter2D(Collider2D c)
	{
		//もし、当たったのがHitArea1だったら
		if(c.gameObject.tag == "HitArea1")
		{
			
			print ("#HitArea1 Enter");
			
			isHitArea1 = true;
			//ハイハイしていなかったら、死ぬ。
			if(!isCrawling)
			{
				dead ();
			}
		}
	
		//もし、当たったのがHitArea2だったら
		if(c.gameObject.tag == "HitArea2")
		{
			print ("#HitArea1 Enter");
			
			dead ();
		}
		
		if(c.gameObject.tag == "StageBorder")
		{
			
			print ("#StageBorder Enter");
				slideStage();
		}
		//もし、当たったのがゴールだったら
		if(c.gameObject.tag == "Goal")
		{
			print ("#Goal Enter");
			goal ();
		}
		//もし、クリアだったら
		if(c.gameObject.tag == "GameClear")
		{
			
			print ("#GameClear Enter");
			gameClear ();
			isMoving = false;
		}	
		if(c.gameObject.tag == "HandAttentionShow")
		{

		}	
		
		if(c.gameObject.tag == "HandAttentionHide")
		{
			SingletonMonoBehaviour<GameController_1_1>.Instance.hideAttentionHold();
		}	
			
	}
	
	void OnTriggerStay2D(Collider2D c)
	{
	}
	void OnTriggerExit2D(Collider2D c){
		
		//もし、HitArea1を抜けて行ったら
		if(c.gameObject.tag == "HitArea1")
		{
			isHitArea1 = false;
    		print ("#HitArea1 Exit");
		}
	}
	
	void OnCollisionEnter2D ( Collision2D c ){
   		if(c.gameObject.tag == "base")
   		{
			 
   		}
	}

	public void pause(){
	}
	
	public void resume(){
		isMoving = true;
	}
	
	public void walk(){
		animator.SetInteger ("no", 1);
	}
	
	public void crawl(){
		animator.SetInteger ("no", 2);
	}
	
	public void jump(){
		animator.SetInteger ("no", 3);
		SingletonMonoBehaviour<SEManager>.Instance.PlaySE("se_pyon");
		// isHitArea1 is set on entering HitArea1 and cleared on leaving it, so a release inside it
		// is fatal.
		if(isHitArea1)
   		{
			dead ();
		}
	}
	
	public void zaSE(){
		SingletonMonoBehaviour<SEManager>.Instance.PlaySE("se_za");
	}	
	
	public void dead(){
		// Clearing isMoving makes Update skip both scrolling and input from here on.
		isMoving = false;
		animator.SetInteger ("no", CharaState.DEAD);
		SingletonMonoBehaviour<GameController_1_1>.Instance.gameOver();
		gameoverEffect.SetActive(true);
	}
	
	public void slideStage(){
		// The target x is fixed at -13.3 times the world's x scale, for example -13.3 at scale 1,
		// so each border hit tweens to the same place over 0.7 seconds.
		iTween.MoveTo(worldObj, iTween.Hash("x",-13.3f * worldObj.transform.localScale.x,"time",0.7f, "easetype",iTween.EaseType.easeOutCirc));
	}
	
	public void goal(){
		
	}
	
	public void gameClear(){
		isMoving = false;
		animator.SetInteger ("no", CharaState.CLEAR);
		SingletonMonoBehaviour<GameController_1_1>.Instance.gameClear();
		
	}
}
