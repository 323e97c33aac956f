/*
 * Counts down from startTime while unpaused, showing the time on an optional UILabel and as digits
 * on a TimerWindow found under "UI Root". Start keeps the screen awake, finds both displays and
 * resets; Update then ticks once resume has cleared paused. At zero the timer clamps, pauses, sets
 * timeup and passes onEnd to MyDelegate.Execute.
 */
using UnityEngine;
using System.Collections.Generic;

public class TimerController : SingletonMonoBehaviour<TimerController> {
	public float startTime;
	float timer;
	public GameObject timerText;
	UILabel timerLabel;
	bool debugMode;

	public bool paused = true;
	TimerWindow tWindow;
	public bool timeup = false;
	public float resultTime = 0;
	public List<MyDelegate> onEnd = new List<MyDelegate>();

    void Start () {
		// スリープモードに移行しない
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		if (timerText)
			this.timerLabel = timerText.GetComponent<UILabel>();

		// Requires a "UI Root" object with Panel/TimerWindow below it; if either lookup fails,
		// Start throws NullReferenceException.
		this.tWindow = GameObject.Find("UI Root").gameObject.gameObject.transform.FindChild("Panel/TimerWindow").gameObject.GetComponent<TimerWindow>();
		reset();
    }

	public void varietyMethod(string functionName){
		this.gameObject.SendMessage(functionName, this.gameObject, SendMessageOptions.DontRequireReceiver );
	}

	public void reset(){
		this.timer = this.startTime;
	}

	public void pause(){
		paused = true;
	}

	public void resume(){
		paused = false;
	}

	/// <summary>
	/// Example: a timer of 12.345 gives msec 34, the label "00:12:34" (minutes, seconds,
	/// hundredths, since format index 0 is skipped), digits 1, 2 and 3, and a resultTime of 12.3.
	/// Seconds come from timer % 60, so 75 s shows 15.
	/// </summary>
	private void setText(){
		// ミリ秒の計算(小数点以下を切り捨てる)
		double msec = System.Math.Floor(this.timer % 1 * 100);
		// 時間整形
		string timerText = string.Format("{1:00}:{2:00}:{3:00}",
			System.Math.Floor(this.timer / 3600),
			System.Math.Floor(this.timer / 60),
			System.Math.Floor(this.timer % 60), msec);
		// 描画
		if (this.timerText)
			timerLabel.text = timerText;

		//時間を表示するテクスチャを操作
		int t_int = (int)System.Math.Floor(this.timer % 60);
		int t_int10 = t_int/10;
		int t_int1 = t_int-t_int10*10;
		int m_int10 = (int)(msec/10);
		this.tWindow.setTime (t_int10, t_int1, m_int10);

		this.resultTime = t_int10*10+t_int1+m_int10*0.1f;
	}

	void OnEnd(){
		this.timeup = true;
		MyDelegate.Execute(onEnd);
	}

    void Update(){
		if (paused) return;

		timer = timer - Time.deltaTime;
		// Because paused is set here, the next Update returns early, and OnEnd fires only once per
		// countdown until resume.
		if (timer <= 0) {
			// タイムオーバー
			this.timer = 0;
			this.paused = true;
			OnEnd();
		}
		setText();
    }

	
	/// <summary>
	/// Restores the system sleep timeout that Start overrode.
	/// </summary>
	void OnDestroy() {
		// スリープ設定を元に戻す
		Screen.sleepTimeout = SleepTimeout.SystemSetting;
	}

  	void OnGUI(){
		if(debugMode){
			GUILayout.BeginVertical(GUILayout.Width(200));
			GUILayout.Box(string.Format("{0:00}:{1:00}:{2:00}:{3:00}",
				System.Math.Floor(this.timer / 3600),
				System.Math.Floor(this.timer / 60),
				System.Math.Floor(this.timer % 60), this.timer % 1 * 100),
				GUILayout.Width(200));
			GUILayout.BeginHorizontal();
			if(GUILayout.Button("Start")) resume();
			if(GUILayout.Button("Stop")) pause();
			if(GUILayout.Button("Reset")) reset();
			GUILayout.EndHorizontal();
			GUILayout.EndVertical();
		}
	}
}
