/*
 * Walks the soldier to the right and reacts to the triggers it enters. Crossing the border slides
 * the world and switches both this script and GameController_3_3 to the second half. Touching a
 * bridge piece that is not yet shown kills the soldier, stops it, pauses the timer and ends the
 * game 1 s later. A GameClear area stops the soldier and clears the game after 1 s. HitArea1
 * releases the item so it falls.
 */
using UnityEngine;

public class PlayerManager_3_3 : MonoBehaviour
{
	private Animator animator;
	private int counter;
	public bool isAttacked;
	
	public GameObject effect;
	public GameObject effectPos;

	private GameObject worldObj;
	private GameObject chara;
	
	public GameObject m_Item;

	private bool isMoving = true;
	private float speed =1.2f;		// キャラクターの移動速度
	private bool firstHalf = true;

	void Awake ()
	{
		// The soldier must be a child of the world object, because slideStage moves that parent.
		worldObj = transform.parent.gameObject;
		chara = transform.FindChild("3-3_army").gameObject;	
		animator = chara.GetComponent<Animator> ();
	}

	void OnTriggerEnter2D (Collider2D c)
	{
		if (c.gameObject.tag == "StageBorder") {
			print ("#StageBorder Enter");
			slideStage ();
			setHalf();
			GameController_3_3.Instance.setHalf();
		}
		if (c.gameObject.tag == "GameClear") {
			print ("#GameClear Enter");
			animator.SetInteger("no", 2);
			isMoving = false;
			TimerController.Instance.pause ();
			Invoke ("gameClear", 1);
		}

		// isSafe reads the piece's visibility, so any piece the player has not yet revealed by
		// tapping is deadly.
		if( c.gameObject.name == "bridge" && ! c.gameObject.GetComponent<Bridge_3_3>().isSafe() ){
			animator.SetInteger("no", CharaState.DEAD);
			isMoving = false;
			TimerController.Instance.pause ();
			GameController_3_3.Instance.gameOver();
			// The controller stops taps at once, and MasterController's game over follows 1 s
			// later through Invoke.
			Invoke ("gameOver", 1);
		}
		if( c.gameObject.tag == "HitArea1" ){
			// Turning physics on lets the item fall; Item_3_3 freezes it again when it lands on an
			// active piece.
			m_Item.GetComponent<Rigidbody2D>().isKinematic = false;
		}


	}
	void OnTriggerStay2D(Collider2D c){
		// Checked on every contact frame, but only while play is running.
		if (c.gameObject.tag == "goal" && MasterController.Instance.isPlaying) {
			MasterController.Instance.gameClear();
			gameClear ();
			isMoving = false;
		}
	}
	void setHalf(){
		firstHalf = false;
	}
	public void startWalking(){
		animator.SetInteger("no", 1);

	}
	public void dead(){
			animator.SetInteger("no", CharaState.DEAD);
		}
		public void clearPause(){
			animator.SetInteger("no", 2);
	}
	public void action(){
		GameObject go = Instantiate(effect) as GameObject;
		Vector3 pos = effectPos.transform.position;
		
		go.transform.parent = gameObject.transform;
		go.transform.position = pos;
		SEManager.Instance.PlaySE ("se_za");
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
	public void gameOver(){
		MasterController.Instance.gameOver ();
		isMoving = false;
	}
	public void gameClear(){
		MasterController.Instance.gameClear ();
	}
	/// <summary>
	/// Eases the world to x = -13.3 times its own x scale over 0.7 s to bring the second half into
	/// view. For example, a scale of 1 gives x = -13.3.
	/// </summary>
	public void slideStage () {
		iTween.MoveTo (worldObj, iTween.Hash (
			"x", -13.3f * worldObj.transform.localScale.x,
			"time", 0.7f,
			"easetype", iTween.EaseType.easeOutCirc
		));
	}
	// Update is called once per frame
	void Update ()
	{
		if (MasterController.Instance.isPlaying && !GameController_3_3.Instance.isShowingStartWindow && isMoving) {
			// Moves 1.2 units per second, scaled by frame time so the speed does not depend on
			// frame rate.
			gameObject.transform.Translate (Vector3.right * speed * Time.deltaTime);		
		}

	}
}
