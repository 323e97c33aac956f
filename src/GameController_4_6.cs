/*
 * Aiming starts with a press, which resets the battery angle to 15 degrees. The angle then climbs
 * each held frame, up to 90. Release fires a missile at that angle, sends "action" to the player
 * and restarts a 60-frame cooldown. gameClear and gameOver act only while isOver is false, so each
 * runs at most once. gameOver calls gameOver on the RocketScript of every "missile"-tagged object.
 */
using UnityEngine;
using System.Collections;

public class GameController_4_6 : SingletonMonoBehaviour<GameController_4_6>{
	public GameObject world;
	GameObject player;
	GameObject startPos,goalPos;
	private GameObject missileObj;
	public GameObject missile;
	public GameObject battery;
	public GameObject launchPos;
	public bool mouseDown,alreadyHit;
	float batteryEuler = 15f;
	public bool useBattery = false;
	public float power = 90f;
	public GameObject arrow;
	public bool isShowingStartWindow = true;
	public bool isOver = false;
	public float goalWorldPos;
	private GameObject neko;

	/// <summary>
	/// Starting at 1000 lets the first press through at once. Later shots wait until the count
	/// passes 60 again.
	/// </summary>
	private int restartCount = 1000;
	// Use this for initialization
	void Start () {
		player = GameObject.FindWithTag("Player");
		startPos = GameObject.FindWithTag("start");
		goalPos = GameObject.FindWithTag("goal");

		if(TempData.retryFlag){
			MasterController.Instance.awakeRetryMode();
		}
		
		SceneEffect.startEffect(onFinishStartEffect);
		BGMManager.Instance.PlayBGM("");
		
		
	}

	public void onFinishStartEffect(){
		
		if(TempData.retryFlag){
			MasterController.Instance.startRetryMode();
		}else{
			MasterController.Instance.startOpeningText();
		}
	}
	private IEnumerator showTime(int numberOfFrames){
		while(numberOfFrames>0){
			if(MasterController.Instance.isPlaying){
				numberOfFrames--;
			}

			yield return null;
		}

		startGame();
	}

	// メインゲーム開始
	public void startGame(){
		MasterController.Instance.hideUI();
		TimerController.Instance.resume();

		BGMManager.Instance.PlayBGM("gameBGM");
		isShowingStartWindow = false;

		// カメラ移動
		iTween.MoveTo(world, iTween.Hash("x", 0f, "time", 0.7f, "easetype", iTween.EaseType.easeOutCirc ));
		// The arrow object is destroyed 2 seconds later.
		Destroy(arrow,2f);
	}

	private void setPlayer(){
		player.SendMessage("action");
	}

	public void finishGame(){
		player.SendMessage("gameClear");	// 4-4
	}

	public void gameClear(){
		if(!isOver){
			isOver = true;

			MasterController.Instance.gameClear();
			player.SendMessage("gameClear");
		}
	}

	public void gameOver(){
		if(!isOver){
			MasterController.Instance.gameOver();
			TimerController.Instance.pause();
			isOver = true;
			GameObject[] missiles = GameObject.FindGameObjectsWithTag("missile");
			for(int i=0;i<missiles.Length;i++){
				Debug.Log(missiles[i].name);
				Debug.Log(missiles[i].GetComponent<RocketScript>());
				missiles[i].GetComponent<RocketScript>().gameOver();
	        }
			player.SendMessage("gameOver");
		}

	}

	public void NekoPunch(){
		neko.SendMessage("attack");
	}

	void debugText(string str){
	}

	private void heapUp(){
		// Each held frame adds 0.97 degrees. From 15, the 78th frame would reach 90.66, so it is
		// clamped to 90.
		batteryEuler += 0.97f;
		if(batteryEuler>90){
			batteryEuler = 90;
		}
		battery.transform.rotation = Quaternion.Euler(0,0,batteryEuler);
	}
	
	private void LaunchShot(){
		missileObj = Instantiate(missile) as GameObject;
		missileObj.rigidbody2D.WakeUp();

		Vector2 velo;
		// With power 90 at 15 degrees the force is about (86.9, 23.3). At 90 degrees it points
		// straight up.
		velo.x = Mathf.Cos(batteryEuler* Mathf.Deg2Rad)* power;
		velo.y = Mathf.Sin(batteryEuler* Mathf.Deg2Rad)* power;

		missileObj.rigidbody2D.AddForce(velo);
		
		Vector3 pos = launchPos.transform.position;
		// Zeroing z keeps the missile on the 2D plane, whatever the launch point's depth.
		pos.z = 0;
		missileObj.transform.position = pos;
		// Parenting to world makes the missile move with world when world is tweened.
		missileObj.transform.parent = world.transform;


		Vector3 missileEuler;
		missileEuler = new Vector3();
		// Converting to radians and back leaves batteryEuler in degrees, so the missile faces its
		// launch direction.
		missileEuler.z = (batteryEuler*Mathf.Deg2Rad)/Mathf.PI*180f;	// (deg)

		missileObj.transform.localEulerAngles = missileEuler;

		SEManager.Instance.PlaySE("se_done");	// 4-4
	}

	// Update is called once per frame
	void Update () {
		if(!isOver){
			if(!isShowingStartWindow && MasterController.Instance.isPlaying ){
				restartCount++;
				if(restartCount> 60){
					// The mouseDown flag pairs a press with its release. A release with no
					// recorded press does not fire.
					if(Input.GetMouseButtonDown(0) && !mouseDown){
						mouseDown = true;
						useBattery = true;
						batteryEuler = 15f;
					}
					
					if(Input.GetMouseButtonUp(0) && mouseDown){
						mouseDown = false;
						useBattery = false;
						MasterController.Instance.tapCount();
						LaunchShot();
						setPlayer();
	
						restartCount = 0;
					}
					
					if(useBattery){
						heapUp();
					}
				}

			}
		}
	}
}
