/*
 * Counts down from startTime, turning the second hand in step with the remaining time, and when it
 * reaches zero pauses itself and calls CheckAnswer on the parent's AnswerBoard_3_5. startTimer
 * enables the object, refills the time and resumes it. reset only refills the time without
 * changing paused, which lets the board extend the countdown on each click.
 */
using UnityEngine;

public class Clock_3_5 : MonoBehaviour {

    public float startTime = 0.0f;
    private float timer = 0.0f;
    public GameObject secondHand;

    private float stickEuler = 0.0F;
    public bool paused = true;


    bool debugMode = false;

	// Use this for initialization
	void Start () {
        reset();
	}

    public void startTimer() {
        gameObject.SetActive(true);
        reset();
        resume();
    }

    public void stopTimer() {
        pause();
        gameObject.SetActive(false);
    }

    public void reset() {
        timer = startTime;
    }

    public void pause() {
        paused = true;
    }

    public void resume() {
        paused = false;
    }

    private float checkRotate() {
        // Maps timer from 0 to startTime onto 0 to 360 degrees; with startTime 4 and timer 1 the
        // hand sits at 90.
        float rerap = Mathf.Lerp(0, 360, Mathf.InverseLerp(0, startTime, timer));
        return rerap;
    }

    private void tickAnimation() {
        secondHand.transform.rotation = Quaternion.Euler(
                                        0,
                                        0,
                                        checkRotate()
                                        );
    }

    void OnEnd() {

        Debug.Log ("OnEnd");
        transform.parent.GetComponent<AnswerBoard_3_5>().CheckAnswer();
    }
	
	// Update is called once per frame
	void Update () {
        if(paused) return;
        timer -= Time.deltaTime;

        tickAnimation();

        // The timer is clamped and paused before OnEnd, so a countdown reports its end only once.
        if( timer <= 0.0f ){
            timer = 0.0f;
            paused = true;
            OnEnd();
        }

	}
}
