/*
 * Controls the stage 1-2 player, which GameController_1_2 pauses and resumes on mouse press and
 * release; those calls set the pause flag on the child ChainAnimation. Update moves the player's
 * object by the whale cycle and the chain state, launcher triggers schedule fish and call the
 * whale, and touching an enemy or the goal ends the stage.
 */
using UnityEngine;

public class PlayerManager_1_2 : MonoBehaviour
{
	private Animator animator;                     // UnityEngine.Animatorへの参照
	public float speed = 1f;                       // 移動スピード
	public float reverseSpeed = 1.8f;                       // 移動スピード
	int counter = 0;
	
	
	private bool isMoving = true;							//画面をスクロールするか
	public bool isAlive = true;
	
	private ChainAnimation chainAnimation; 

	public GameObject gameoverEffect;	
	
	private GameObject worldObj;

	private bool isOver=false;

	public GameObject[] fishes;
	private int enemyCnt=0;
	
	void Start ()
	{
		animator = this.gameObject.GetComponent<Animator>();
		chainAnimation = this.gameObject.transform.FindChild("ChainAnimation").gameObject.GetComponent<ChainAnimation>();
		worldObj = this.gameObject.transform.parent.gameObject;
	}

	
	void OnTriggerEnter2D(Collider2D c)
	{	
		
		if(c.gameObject.tag == "StageBorder")
		{
		
			print ("#StageBorder Enter");
				slideStage();
		}	
		//砲台と重なったら
		if(c.gameObject.tag == "launcher")
		{
			enemyCnt++;
			// Launchers 1 to 3 fire fishes[0] to fishes[2] and the 4th calls the whale; every
			// later one fires fishes[3], except FishLaunchBorder_last, which fires fishes[5] if
			// fishes[4] is done and fishes[4] otherwise.
			if(enemyCnt == 4)
			{
    			SingletonMonoBehaviour<GameController_1_2>.Instance.showWhale(true);
			}else if(enemyCnt < 4)
			{
				fishes[enemyCnt-1].SendMessage("showRightNow");
			}else{
				if(c.gameObject.name == "FishLaunchBorder_last")
				{
					if(fishes[4].GetComponent<FishManager_1_2>().isDone)
					{
						fishes[5].SendMessage("showRightNow");					
					}else{
						fishes[4].SendMessage("showRightNow");
					}
				}else{
					fishes[3].SendMessage("showRightNow");
				}
			}
		}	
		//クリアだったら
		if(c.gameObject.tag == "goal")
		{
    		SingletonMonoBehaviour<GameController_1_2>.Instance.finishGame();
		}
	}
	
	
	void OnTriggerStay2D(Collider2D c)
	{	
		if(c.gameObject.tag == "enemy")
		{		
			if(SingletonMonoBehaviour<MasterController>.Instance.isPlaying)
			{
				gameOver();
				isMoving = false;
				
				// Stopping the enemy's Animator freezes it in place, and the effect is moved next
				// to it, offset further for the open whale.
				c.gameObject.GetComponent<Animator>().speed=0;
				
				Vector3 pos = c.gameObject.transform.position;
				if(c.gameObject.name == "1-2_whale_open")
				{
					pos.x += 0.8f;
					pos.y += 0.6f;
				}else{
					pos.x -= 0.2f;
					pos.y += 0.2f;
				}
				
				gameoverEffect.transform.position = pos;
				gameoverEffect.SetActive(true);
			}
		}
		
		//クリアだったら
		if(c.gameObject.tag == "goal")
		{
			if(SingletonMonoBehaviour<MasterController>.Instance.isPlaying)
			{
				SingletonMonoBehaviour<MasterController>.Instance.gameClear();
				gameClear();
				isMoving = false;
			}
		}

	}

	
	public void slideStage(){
	
        iTween.MoveTo(worldObj, iTween.Hash("x", -14.3f, "time", 0.7f, "easetype", iTween.EaseType.easeOutCirc));
	}
	
	public void action(){
		
	}
	
	public void pause(){
		isMoving = false;
		chainAnimation.pause = !isMoving;
		
	}
	
	public void resume(){
		isMoving = true;
		chainAnimation.pause = !isMoving;
		
	}
	
	public void gameOver()
	{
		isOver = true;
		SingletonMonoBehaviour<GameController_1_2>.Instance.gameOver();
	}
	
	public void gameClear()
	{
		SingletonMonoBehaviour<TimerController>.Instance.pause ();
		
	}
	
	void Update ()
	{
        // Rotation is forced back to zero every frame, before the play checks.
        this.gameObject.transform.rotation = Quaternion.Euler(0, 0 , 0);
		//画面スクロール
		if(SingletonMonoBehaviour<MasterController>.Instance.isPlaying && !SingletonMonoBehaviour<GameController_1_2>.Instance.isShowingStartWindow && !isOver)
		{	
		
			if(SingletonMonoBehaviour<GameController_1_2>.Instance.wheleTime)
			{
				// In whale time the player drifts left at reverseSpeed unless the button is held
				// and the chain has reached its last sprite.
				if(!isMoving && chainAnimation.readyAnchor)
				{
					
				}else{
					gameObject.transform.Translate(Vector3.left * reverseSpeed * Time.deltaTime);
				}
			}else{
				// Outside whale time it moves right while held until the chain reaches sprite 17,
				// or when released once the chain has rewound to sprite 0; otherwise it stays put.
				if((!isMoving && !chainAnimation.readyAnchor) 
				  || (isMoving && chainAnimation.chainCnt == 0))
				{
					gameObject.transform.Translate(Vector3.right * speed * Time.deltaTime);
				}
			}
		}
		
	}

}
