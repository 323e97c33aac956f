/*
 * Runs a number-entry board: while it is active, each mouse click steps a displayed digit from 0
 * to 9 and restarts the child Clock_3_5. When that clock runs out it calls CheckAnswer, which
 * compares the digit with the stored answer for the current question. A correct answer shows the
 * circle for a second, then either moves to the next question or, after the third, resets, tells
 * GameController_3_5 to reset and hides the board. A wrong answer shows the cross, blocks further
 * clicks, pauses TimerController and schedules MasterController's game over.
 */
using UnityEngine;

public class AnswerBoard_3_5 : MonoBehaviour {

    private const int clearPoint = 3;

    private Clock_3_5 clock;
    public GameObject world;
    private int numCount;
    private int collectNum;

    private Animator animator;
    /// <summary>
    /// One expected digit per question index 0 to clearPoint-1, filled by setAnswer; a type outside
    /// that range throws.
    /// </summary>
    int[] answer = new int[clearPoint];

    /// <summary>
    /// Indexed by collectNum, so it needs at least clearPoint sprites.
    /// </summary>
    public Sprite[] thumnail;

    GameObject maru;
    GameObject batsu;

    SpriteRenderer thumnSp;

    bool isGameOver = false;

	void Start () {
        clock = transform.FindChild("Clock").gameObject.GetComponent<Clock_3_5>();
        animator = transform.FindChild("AnswerNumber").gameObject.GetComponent<Animator>();

        maru = transform.FindChild("maru").gameObject;
        batsu = transform.FindChild("batsu").gameObject;

        thumnSp = transform.FindChild("Thumnail").gameObject.GetComponent<SpriteRenderer>();
        setThumnail();
	}

    /// <summary>
    /// The null checks matter because GameController_3_5 activates the board and calls this at
    /// once, which can be before Start has cached the animator and clock.
    /// </summary>
    public void startTimer() {
        numCount = 0;
        if( animator == null ) {
            animator = transform.FindChild("AnswerNumber").gameObject.GetComponent<Animator>();
        }
        animator.SetInteger( "no", numCount );
        if (clock == null)
        {
            clock = transform.FindChild("Clock").gameObject.GetComponent<Clock_3_5>();
        }
        clock.startTimer();
    }

    public void setAnswer( int type, int no) {
        answer[type] = no;
    }

    public void CheckAnswer() {
        
        // The digit starts at 0 and wraps after 9, so an answer of 7 needs seven clicks, or
        // seventeen.
        if( numCount == answer[collectNum] ) {
            Debug.Log("CORRECT");
            showMaru();
        }else {
            showBatsu();
            // Setting this stops Update from passing any more clicks to countUp.
            isGameOver = true;
            SingletonMonoBehaviour<TimerController>.Instance.pause();
            Invoke("gameOver",1f);
        }
    }

    private void gameOver() {
        SingletonMonoBehaviour<MasterController>.Instance.gameOver();
    }
    private void reset() {
        collectNum = 0;
        setThumnail();

    }

    private void setThumnail() {

        thumnSp.enabled = true;
        thumnSp.sprite = thumnail[collectNum];

    }

    private void nextQuestion() {

        // With clearPoint 3, the round ends when the question at index 2 is answered correctly.
        if (collectNum + 1 == clearPoint)
        {
            reset();
            GameController_3_5.Instance.reset();
            
            // The board stays hidden until GameController_3_5.showAnswerBoard activates it again.
            gameObject.SetActive(false);
        }
        else
        {
            collectNum++;
            clock.startTimer();
            setThumnail();
        }
    }


    private void showMaru() {
        maru.SetActive(true);
        SingletonMonoBehaviour<SEManager>.Instance.PlaySE("se_correct");
        Invoke("hideMaru",1f);
    }
    private void hideMaru() {
        maru.SetActive(false);
        nextQuestion();
        
    }

    private void showBatsu() {
        batsu.SetActive(true);
        SingletonMonoBehaviour<SEManager>.Instance.PlaySE("se_incorrect");
        Invoke("hideBatsu", 1f);
    }
    private void hideBatsu() {
        batsu.SetActive(false);
        Invoke("gameOver", 1f);
    }

    /// <summary>
    /// Resetting the clock on every click means the countdown measures the time since the last
    /// click, so the answer is only checked once the player stops clicking.
    /// </summary>
    private void countUp() {
        if( clock == null ) {
            clock = transform.FindChild("Clock").gameObject.GetComponent<Clock_3_5>();
        }
        clock.reset();
        numCount ++;
        if( numCount>9 ) {
            numCount = 0;   
        }

        animator.SetInteger( "no", numCount );
    }

	// Update is called once per frame
	void Update () {
        if(!isGameOver) { 
        if( Input.GetMouseButtonDown(0) ) {
            countUp();
        }
        }
	}
}
