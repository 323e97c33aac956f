/*
 * Controls a stage where each tap toggles the player between paused and resumed, while ship1's
 * horizontal position is turned into a 0 to 1 slider value every frame. While that value stays
 * strictly between 0.4 and 0.6, a life gauge fills and the rope line pulses; once the gauge
 * reaches 1 the stage is cleared. Start wires up the scene and UI objects and runs a scene effect,
 * whose callback hands control to MasterController for either retry mode or the opening text.
 * startGame hides the UI, resumes the timer and starts the game BGM.
 */
using UnityEngine;
using System.Collections;

public class GameController_3_4 : SingletonMonoBehaviour<GameController_3_4> {

    
    // player
    public bool mouseDown = false;
    private int stateCnt = 0;
    private int counter = 0;
    private GameObject player;
    private GameObject startPos;
    private GameObject goalPos;
    private PlayerManager_3_4 playerScript;

    // UI
    public GameObject progressBar;
    private UISlider slider;
    public GameObject distanceSlider;
    private UISlider dslider;
    DistanceSlider_3_4 sliderEventManager;

    // game
    public GameObject ship1;
    public GameObject ship2;
    public float MAX_DIST = 2.0f;
    private float life = 0;
    public GameObject ropeSystem;
    LineRopeRender ropeScript;

    public GameObject uiLayer;
    
    public bool isShowingStartWindow = true;

    private void Start () {

        uiLayer.SetActive(false);

        player = GameObject.FindWithTag("Player");
        startPos = GameObject.FindWithTag("start");
        goalPos = GameObject.FindWithTag("goal");
        playerScript = player.GetComponent<PlayerManager_3_4>();
        

        // UI settings
        slider = progressBar.GetComponent<UISlider>();
        dslider = distanceSlider.GetComponent<UISlider>();
        // The distance slider's component is disabled; its value is written from code by
        // checkDistance.
        dslider.enabled = false;
        setDSlider(0.8f);

        ropeScript = ropeSystem.GetComponent<LineRopeRender>();
        sliderEventManager = distanceSlider.GetComponent<DistanceSlider_3_4>();

        if (TempData.retryFlag)
        {
            SingletonMonoBehaviour<MasterController>.Instance.awakeRetryMode();
        }

        SceneEffect.startEffect(this.onFinishStartEffect);

        SingletonBGMBehaviour<BGMManager>.Instance.PlayBGM("");

    }

    public void onFinishStartEffect()
    {
        if (TempData.retryFlag)
        {
            SingletonMonoBehaviour<MasterController>.Instance.startRetryMode();
        }
        else
        {
            SingletonMonoBehaviour<MasterController>.Instance.startOpeningText();
        }
    }

    /// <summary>
    /// Frames are counted only while MasterController reports playing, so paused time does not
    /// bring startGame closer.
    /// </summary>
    private IEnumerator showTime( int numberOfFrames ) {

        while( numberOfFrames > 0 ) {
            if(SingletonMonoBehaviour<MasterController>.Instance.isPlaying) {
                numberOfFrames -- ;
            }
            yield return null;
        }

        startGame();

    }


    public void setUI() {
        uiLayer.SetActive(true);
    }
    public void hideUI() {
        uiLayer.SetActive(false);
    }

    public void startGame() {
        SingletonMonoBehaviour<MasterController>.Instance.hideUI();
        SingletonMonoBehaviour<TimerController>.Instance.resume();
        isShowingStartWindow = false;

        SingletonBGMBehaviour<BGMManager>.Instance.PlayBGM("gameBGM");
    }

    private void setPlayer( bool b ) {
        if( b ) {
            player.SendMessage("pause");
        } else {
            player.SendMessage("resume");
        }
        
    }

    private void setDSlider( float n ) {
        dslider.value = n;
    }

    private void setSlider( float n ) {
        // Each frame inside the band adds 0.0007, so filling the gauge from 0 takes about 1429
        // frames.
        if( 0.4f < n && n < 0.6f) {
            life += 0.0007f;
            slider.value = life;
            ropeScript.beat = true;

            if( life >= 1f) { // clear
                gameClear();
            }
        }else{
            ropeScript.beat = false;
        }

        sliderEventManager.focusCheck( ropeScript.beat );
    }

    public void finishGame() {

    }


    public void gameClear() {
        uiLayer.SetActive(false);
        distanceSlider.GetComponent<DistanceSlider_3_4>().stopSE();
        SingletonMonoBehaviour<TimerController>.Instance.pause();
        SingletonMonoBehaviour<MasterController>.Instance.gameClear();

        // 慣性を消す
        ship1.GetComponent<Rigidbody2D>().velocity = new Vector2(0,0);
    }
    public void gameOver() {
        distanceSlider.GetComponent<DistanceSlider_3_4>().stopSE();
        SingletonMonoBehaviour<MasterController>.Instance.gameOver();
    }

    private void checkDistance() {
        float recent = ship1.transform.localPosition.x;
        float moveMax = MAX_DIST;


        // Maps x from the range -MAX_DIST to MAX_DIST onto 0 to 1. With MAX_DIST 2, x 0 gives 0.5,
        // x -2 gives 0 and x 2 gives 1. Positions outside that range are not clamped.
        float per = (recent + moveMax) / moveMax / 2;        
        setDSlider( per );
        setSlider( per );

    }

    /// <summary>
    /// Cleared by boostAction and set again one second later by delayFunc, so taps in between are
    /// ignored.
    /// </summary>
    private bool isReady = true;
    private void delayFunc() {
        isReady = true;
    }


    private void boostAction() {

        isReady = false;
        // This flips the flag, so the first tap sends "pause" to the player and the next sends
        // "resume".
        mouseDown = mouseDown==true?false:true;
        setPlayer(mouseDown);

        Invoke( "delayFunc", 1f );
    }

    void Update () {

        if(SingletonMonoBehaviour<MasterController>.Instance.isPlaying) {
            checkDistance();

            // タップ判定
            if( !isShowingStartWindow && Input.GetMouseButtonDown(0) ) {

                if(isReady) {

                    boostAction();
                }

            }
        }
    }
}
