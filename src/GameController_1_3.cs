/*
 * Runs stage 1-3 as a singleton with the same start sequence as the other stages, then launches
 * enemies on a shrinking frame timer and sends pause to the Player-tagged object on every tap. In
 * training mode, which holds until the save data records a clear of stage 1-3, a tap hand prompt
 * is shown when play starts and is removed on the first tap or at game over. gameOver stops taps
 * and launches, then after 30 playing frames it tells MasterController and the player.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameController_1_3 : SingletonMonoBehaviour<GameController_1_3>
{
	
	public GameObject world;
	private GameObject player;
	private GameObject startPos;
	private GameObject goalPos;
	
	public GameObject launchPos;
	public GameObject[] launchUpPos;

	
	public bool mouseDown 		= false;
	public bool alreadyHit 		= false;
		
	public GameObject[] enemies;
	private bool isOver = false;

	/// <summary>
	/// Counter starts close to launchTime, so the first launch comes 10 frames into play.
	/// </summary>
	private int counter = 130;
	private int launchTime = 140;
	private int launchCount=0;
	private int launchUpCount=0;
	private bool isShowAttention=false;
	
	public GameObject handPrefab;
	private GameObject handAttention;
	
	public bool isShowingStartWindow = true;
	
	private bool trainingMode=true;
	
	private void Awake(){
		StageInfo info = SaveData.loadStageInfo(1, 3);
		// Awake runs before Start, so the mode is settled before startGame can show the prompt.
		if(info.clearCount != 0)trainingMode = false;		

	}
	
	void Start ()
	{
		player = GameObject.FindWithTag("Player");
		startPos = GameObject.FindWithTag("start");
		goalPos = GameObject.FindWithTag("goal");
		
		if(TempData.retryFlag)SingletonMonoBehaviour<MasterController>.Instance.awakeRetryMode();
		
		SceneEffect.startEffect( new SceneEffect.onStart(onFinishStartEffect) );
		
		SingletonBGMBehaviour<BGMManager>.Instance.PlayBGM(string.Empty);
	}

	public void onFinishStartEffect()
	{
		if(TempData.retryFlag)
		{
			SingletonMonoBehaviour<MasterController>.Instance.startRetryMode();
			return;
		}
		//新規プレイ
		SingletonMonoBehaviour<MasterController>.Instance.startOpeningText();
		
	}
	
	public void startEndingText()
	{
		SingletonMonoBehaviour<MasterController>.Instance.startEndingText();
	}

	public void showStartBoard()
	{
		SingletonMonoBehaviour<MasterController>.Instance.showUI();
		SingletonMonoBehaviour<MasterController>.Instance.showStartLabel();
		
		StartCoroutine("showTime", 60);
	}
	
	private IEnumerator showTime(int numberOfFrames)
	{
           while (numberOfFrames > 0) {
				if(SingletonMonoBehaviour<MasterController>.Instance.isPlaying)numberOfFrames--;
               yield return null;
           }
		   startGame();
	}
	
	public void startGame(){
		showAttention();
		SingletonMonoBehaviour<MasterController>.Instance.hideUI();
		//カウント再開
		SingletonMonoBehaviour<TimerController>.Instance.resume();
		SingletonBGMBehaviour<BGMManager>.Instance.PlayBGM("gameBGM");
		isShowingStartWindow = false;
	}
	
	private void setPlayer(){

        player.SendMessage("pause");
	}
	
	public void finishGame()
	{	
		player.SendMessage("gameClear");	
	}
	
	public void gameClear(){
		SingletonMonoBehaviour<MasterController>.Instance.gameClear ();
		player.SendMessage("gameClear");
	}
	
	public void gameOver()
	{		
		hideAttentioinTap();
		isOver = true;
		// Pushing launchTime far past counter keeps the launch timer from firing again.
		launchTime=1000000;
		StartCoroutine("gameoverDelay", 30);
    }
    
	private IEnumerator gameoverDelay(int numberOfFrames)
	{
           while (numberOfFrames > 0) {
				if(SingletonMonoBehaviour<MasterController>.Instance.isPlaying)numberOfFrames--;
               yield return null;
           }
		   SingletonMonoBehaviour<MasterController>.Instance.gameOver();
			player.SendMessage("gameOver");
	}
	
	private void debugText(string str){
		
	}

	
	private void LaunchShot()
	{
		// Allows at most six launches, and only while the player is left of x 6.8261.
		if(player.transform.position.x < 6.8261f && launchCount < 6)
		{

			// Integer Random.Range(0, 2) picks index 0 or 1, so enemies needs at least two
			// prefabs.
			GameObject g = (GameObject)Instantiate(enemies[Random.Range(0, 2)]);
			Vector3 pos = launchPos.transform.position;
	    	g.transform.position = pos;
			g.transform.parent = world.transform;
			launchCount++;
		}
	}
	public void LaunchUpsideShot()
	{
		// Each call uses the next entry of launchUpPos, turned -90 degrees about z, until every
		// entry has been used.
		if(launchUpCount < launchUpPos.Length)
		{

			GameObject g = (GameObject)Instantiate(enemies[Random.Range(0, 2)]);
			Vector3 pos = launchUpPos[launchUpCount].transform.position;
	    	g.transform.position = pos;
			g.transform.localRotation = Quaternion.Euler(0,0,-90);
			g.transform.parent = world.transform;
			launchUpCount++;
		}
	}
	
	public void showAttention(){
		if(!isShowAttention)
		{
			isShowAttention = true;
			showAttentionTap();
		}
	}
	public void showAttentionTap(){
		if(trainingMode)
		{
			handAttention = (GameObject)Instantiate(handPrefab);	
			// Assigning parent keeps the world scale, so the local scale is reset to 1 under the
			// UI root.
			handAttention.transform.parent = GameObject.Find("UI Root").gameObject.transform;
			handAttention.transform.localScale = new Vector3(1,1,1);
			handAttention.GetComponent<HandAttention>().setAnim(1);
		}
		
	}
	public void hideAttentioinTap(){
		// Unity objects test false once destroyed, so calls after the prompt is gone skip Destroy.
		if(trainingMode && handAttention)
		{
			Destroy(handAttention);
		}
	}

	void Update ()
	{
		//マウスクリック状態。
		if(!isShowingStartWindow && SingletonMonoBehaviour<MasterController>.Instance.isPlaying && !isOver)
		{
			if(Input.GetMouseButtonDown(0))
			{
				SingletonMonoBehaviour<MasterController>.Instance.tapCount ();
				setPlayer();
                SingletonMonoBehaviour<SEManager>.Instance.PlaySE("se_za");
				hideAttentioinTap();
			}
			
			counter += 1;
			if(counter == launchTime)
			{
				LaunchShot();
				
				counter = 0;
				// Random.Range(-5, 1) gives -5 to 0, so each interval is up to 5 frames shorter;
				// for example 140 may become 136, and once it drops to 60 or below it jumps back
				// to 120.
				launchTime += Random.Range(-5,1);
				if(launchTime <= 60)
				{
					launchTime = 120;
				}
			}	
		}
	}
}
