/*
 * Runs a tapping game in which clicks build two bridges for a walking soldier. The stage is split
 * by a border object, and setupBridge sorts the bridge pieces on each side from left to right.
 * Clicks build the first bridge until the player crosses the border; PlayerManager_3_3 then calls
 * setHalf, which resets the counters for the second bridge. If stage 3-3 has never been cleared, a
 * hand hint appears at the start and is removed after the seventh piece or on game over.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class GameController_3_3 : SingletonMonoBehaviour<GameController_3_3>
{
	public GameObject world;
	private GameObject player;
	private GameObject startPos;
	private GameObject goalPos;
	
	
	public bool mouseDown;
	
	private PlayerManager_3_3 playerScript;
	private int tapCnt;
	/// <summary>
	/// Index of the last piece shown; -1 means none yet.
	/// </summary>
	private int currentBridge = -1;
	private int MAX_TAP = 10;
	private bool firstHalf = true;
	private GameObject stageBoarder;
	
	Transform[] bridge1;
	Transform[] bridge2;
	
	private bool isOver;
	
	public GameObject handPrefab;
	GameObject handAttention;

	public GameObject tapEffect;

	public bool isShowingStartWindow = true;


	private bool trainingMode = true;
	private void Awake(){
		StageInfo stage = SaveData.loadStageInfo(3,3);//ステージ3-3の情報を取得
		if(stage.clearCount != 0) {
			trainingMode = false;//クリアフラグが立っていたら、訓練モードは終了
		}
	}


	// Use this for initialization
	void Start ()
	{
		player = GameObject.FindWithTag ("Player");
		startPos = GameObject.FindWithTag ("start");
		goalPos = GameObject.FindWithTag ("goal");
		playerScript = player.GetComponent<PlayerManager_3_3>();
		stageBoarder = GameObject.FindWithTag ("StageBorder");
		
		setupBridge();
		
		if(TempData.retryFlag) {
			MasterController.Instance.awakeRetryMode();
		}
		SceneEffect.startEffect(onFinishStartEffect);


		BGMManager.Instance.PlayBGM("");
	}
	public void onFinishStartEffect() {
		if(TempData.retryFlag) {
			MasterController.Instance.startRetryMode();
		} else {
			MasterController.Instance.startOpeningText();
		}
	}
	
	private void setupBridge(){
		Transform bridges = GameObject.Find("World/Bridges").transform;
		
		// GetComponentsInChildren also returns the root itself, so the name filter drops it. A
		// piece whose x is exactly the border's x lands in neither array.
		bridge1 = bridges.GetComponentsInChildren<Transform>().
			Where(t => t.name != "Bridges" && t.position.x < stageBoarder.transform.position.x).
				Select(go => go.transform).OrderBy(t => t.position.x).ToArray();
		bridge2 = bridges.GetComponentsInChildren<Transform>().
			Where(t => t.name != "Bridges" && t.position.x > stageBoarder.transform.position.x).
				Select(go => go.transform).OrderBy(t => t.position.x).ToArray();
	}
	
	
	/// <summary>
	/// Counts only the frames where play is running, then starts the game.
	/// </summary>
	IEnumerator showTime(int numberOfFrames){
		while(numberOfFrames > 0){
			if(MasterController.Instance.isPlaying){
				numberOfFrames--;
			}
			yield return null;
		}
		startGame();
	}
	public void startGame(){
		
		MasterController.Instance.hideUI();
		TimerController.Instance.resume();
		BGMManager.Instance.PlayBGM("gameBGM");
		isShowingStartWindow = false;
		playerScript.startWalking();
		showAttentionHold();
	}
	
	void setPlayer(){
		player.SendMessage("action");
	}
	
	public void finishGame(){
		player.SendMessage("gameClear");
	}
	
	public void gameClear(){
		MasterController.Instance.gameClear();
		player.SendMessage("gameClear");
	}
	public void gameOver(){
		// Setting isOver stops Update from counting any more taps.
		isOver = true;
		hideAttentionHold();
	}
	
	
	void debugText(string str){
	}
	public void setHalf(){
		// Resets the counters so the second bridge is built from its first piece.
		firstHalf = false;
		currentBridge = -1;
		tapCnt = 0;
	}
	
	void countUpFirstHalf(){
		tapCnt++;
		addTapEffect(1);
		// The first two pieces need 5 taps each and later ones need 10. For example, with
		// currentBridge at -1 the fifth tap makes tapCnt 5, which is above 4, and piece 0 appears.
		if( ( (currentBridge == -1) && (tapCnt>4) )
			|| ( (currentBridge ==  0) && (tapCnt>4) ) || (tapCnt>MAX_TAP-1) ){
				tapCnt = 0;
			
				currentBridge++;
				// The hint goes away when the seventh piece, index 6, is shown.
				if(currentBridge == 6) {
					hideAttentionHold();
				}
				// currentBridge keeps rising after the last piece, but only existing pieces are
				// shown.
				if(currentBridge < bridge1.Length) {
					SEManager.Instance.PlaySE("se_za");
					bridge1[currentBridge].gameObject.SendMessage("show");
				}
		}
	}
	
	void countUpLastHalf(){
		tapCnt++;
		addTapEffect(2);

		// Every piece of the second bridge needs exactly MAX_TAP taps. The sound plays on each
		// completed count, even after the last piece.
		if(MAX_TAP==tapCnt){
			tapCnt = 0;
			
			currentBridge++;
			SEManager.Instance.PlaySE("se_za");
			
			if(currentBridge < bridge2.Length){
				bridge2[currentBridge].gameObject.SendMessage("show");
			}
			
		}
	}
	
	/// <summary>
	/// Spawns an effect near the next piece to be built, at currentBridge+1, shifted randomly by up
	/// to 0.4 in x and y. No effect appears when no next piece exists.
	/// </summary>
	void addTapEffect(int n){
		Vector3 pos = Vector3.zero;
		if(n==1){
			if(currentBridge < bridge1.Length-1){
				GameObject e = Instantiate(tapEffect) as GameObject;
				pos = bridge1[currentBridge+1].transform.position;
				pos.x += Random.Range(-0.4f,0.4f);
				pos.y += Random.Range(-0.4f,0.4f);
				e.transform.position = pos;
			}
			
		}else{
			if(currentBridge < bridge2.Length-1){
			GameObject e = Instantiate(tapEffect) as GameObject;
				pos = bridge2[currentBridge+1].transform.position;
				pos.x += Random.Range(-0.4f,0.4f);
				pos.y += Random.Range(-0.4f,0.4f);
				e.transform.position = pos;
			}
		}
	}
	

	
	public void showAttentionHold() {
		if(trainingMode){
			// The hint goes under UI Root, shifted 280 right and 190 down from the prefab's local
			// position. Its scale is reset because reparenting keeps the world scale.
			handAttention = Instantiate(handPrefab) as GameObject;
			handAttention.transform.parent = GameObject.Find("UI Root").gameObject.transform;
			Vector3 pos = handAttention.transform.localPosition;
			pos.x += 280;
			pos.y -= 190;
			handAttention.transform.localPosition = pos;
			handAttention.transform.localScale = new Vector3(1,1,1);
			handAttention.GetComponent<HandAttention>().setAnim(2);
		}
	}
	public void hideAttentionHold() {
	
		Debug.Log("hideAttentionHold");
		// In training mode the hint is destroyed only if one exists.
		if(trainingMode){
			Debug.Log("hideAttentionHold1");
			if(handAttention) {
				Debug.Log("hideAttentionHold2");
				Destroy(handAttention);
			}
		}
	}
	
	void Update ()
	{
		// Each press goes to whichever half the player is on.
		if(MasterController.Instance.isPlaying && !isShowingStartWindow && !isOver){
			if (Input.GetMouseButtonDown (0)) {
				if(firstHalf){
					countUpFirstHalf();
				}else{
					countUpLastHalf();
				}
			}
		}
	}

}
