/*
 * Runs the round loop of the number stage. Two seconds after startGame, addTarget spawns the first
 * target prefab and gives it a random digit, which is also stored on the AnswerBoard_3_5 under the
 * target's type. Target_3_5.NextTarget destroys that target, advances targetNo and calls addTarget
 * again. At the third call the board is shown and its timer started instead. After the board takes
 * three correct answers it calls reset, which raises step. At step 4 the game is cleared;
 * otherwise the first three prefabs are reordered and the next round starts two seconds later.
 * step also sets the targets' animation speed: 1, 2 or 3.
 */
using UnityEngine;
using System.Collections;

public class GameController_3_5 : SingletonMonoBehaviour<GameController_3_5> {

    public GameObject world;
    private GameObject player;
    private GameObject startPos;
    private GameObject goalPos;
    public bool mouseDown = false;

    private PlayerManager_3_5 playerScript;

    private int tapCnt = 0;
    int step = 1;
    private bool isOver = false;


    GameObject answerBoardObject;
    AnswerBoard_3_5 answerBoard;

    GameObject signalEffect;

    public GameObject[] target;
    GameObject SpawnPos_right;
    GameObject SpawnPos_left;
    public int targetNo = 0;

    public int targetType;


    public bool isShowingStartWindow = true;

    void Start()
    {
        // 各種オブジェクトの取得
        player = GameObject.FindWithTag("Player");
        startPos = GameObject.FindWithTag("start");
        goalPos = GameObject.FindWithTag("goal");

        SpawnPos_right = GameObject.Find("SpawnPos_right");
        SpawnPos_left = GameObject.Find("SpawnPos_left");

        playerScript = player.GetComponent<PlayerManager_3_5>();

        answerBoardObject = world.transform.FindChild("AnswerBoard_3_5").gameObject;
        answerBoard = answerBoardObject.GetComponent<AnswerBoard_3_5>();

        signalEffect = world.transform.FindChild("3-5_effect_radio").gameObject;

        if (TempData.retryFlag)
        {
            SingletonMonoBehaviour<MasterController>.Instance.awakeRetryMode();
        }

        SceneEffect.startEffect(this.onFinishStartEffect);

        SingletonBGMBehaviour<BGMManager>.Instance.PlayBGM("");

    }

    // SceneEffect終了時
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

    private IEnumerator showTime(int numberOfFrames)
    {

        while (numberOfFrames > 0)
        {
            if (SingletonMonoBehaviour<MasterController>.Instance.isPlaying)
            {
                numberOfFrames--;
            }
            yield return null;
        }

        startGame();

    }

    public void startGame()
    {
        SingletonMonoBehaviour<MasterController>.Instance.hideUI();
        SingletonMonoBehaviour<TimerController>.Instance.resume();
        SingletonBGMBehaviour<BGMManager>.Instance.PlayBGM("gameBGM");
        isShowingStartWindow = false;

        Invoke("addTarget", 2f);
    }

    private void setPlayer()
    {
        player.SendMessage("action");
    }

    public void finishGame()
    {
        player.SendMessage("gameClear");
    }

    public void gameClear() {
        SingletonMonoBehaviour<MasterController>.Instance.gameClear();
        SingletonMonoBehaviour<TimerController>.Instance.pause();
        player.SendMessage("gameClear");
    }

    public void gameOver()
    {
        isOver = true;
    }

    public void showAnswerBoard() {
        answerBoardObject.SetActive(true);
        // The board's startTimer fills in its own references if its Start has not run yet after
        // activation.
        answerBoard.startTimer();
        signalEffect.SetActive(false);
    }


    private void debugText(string str) {
    }

    public void addTarget() {
        Debug.Log("addTarget");

        // Three targets are spawned per round, so target must hold at least three prefabs.
        if (targetNo == 3)
        {
            showAnswerBoard();
            return;
        }

        GameObject obj = Instantiate(target[targetNo]) as GameObject;
        Target_3_5 targetScript = obj.GetComponentInChildren<Target_3_5>();
        
        obj.transform.parent = world.transform;
        obj.transform.localScale = Vector3.one;
        obj.transform.localRotation = Quaternion.Euler(0,0,0);

        // type indexes the board's answer array, so it must be 0 to 2. The board asks questions by
        // type index 0, 1, 2, not in spawn order.
        targetType = targetScript.type;

        if( step == 1 ) {
            targetScript.setSpeed(1.0f);
        }else if( step == 2 ) {
            targetScript.setSpeed(2.0f);
        }else if( step == 3 ) {
            targetScript.setSpeed(3.0f);
        }

        Vector3 v;
        // Values above 0.5 spawn at the right point and mirror the target; all others spawn at the
        // left point.
        float rand = Random.Range(0.0f,1.0f);

        if( rand > 0.5f ) {
            v = SpawnPos_right.transform.position;
            targetScript.setOpposite();
        }else {
            v = SpawnPos_left.transform.position;
        }

        obj.transform.position = v;

        // The integer overload excludes the upper bound, so the digit is 1 to 9 and never 0.
        int answer = Random.Range(1,10);
        targetScript.selectNumber( answer );
        answerBoard.setAnswer(targetType, answer);
    }


    public void reset()
    {

        signalEffect.SetActive(true);

        targetNo = 0;
        // step starts at 1, so three completed rounds bring it to 4 and clear the game.
        step++;

        if( step == 4 ) {
            gameClear();
        }else {

            if (step == 2 || step == 3)
            {
                // The copy is needed because writing into target directly would overwrite prefabs
                // that are still to be moved.
                GameObject[] ary = new GameObject[3];
                ary[0] = target[0];
                ary[1] = target[1];
                ary[2] = target[2];

                // Five values pick five of the six orders of three; the unchanged order is not
                // among them, so every reshuffle moves the prefabs.
                int rand = Random.Range(0,5);
                if(rand==0){
                    target[0] = ary[1];
                    target[1] = ary[2];
                    target[2] = ary[0];
                }else if(rand==1){
                    target[0] = ary[2];
                    target[1] = ary[0];
                    target[2] = ary[1];
                }else if(rand==2){
                    target[0] = ary[0];
                    target[1] = ary[2];
                    target[2] = ary[1];
                }else if(rand==3){
                    target[0] = ary[1];
                    target[1] = ary[0];
                    target[2] = ary[2];
                }else{
                    target[0] = ary[2];
                    target[1] = ary[1];
                    target[2] = ary[0];
                }
            }
            Invoke("addTarget",2f);
        }
    }

    void Update () {

        if( SingletonMonoBehaviour<MasterController>.Instance.isPlaying ){
        if( !isShowingStartWindow && !isOver ) {

        }
        }
    }

}
