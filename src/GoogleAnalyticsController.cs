/*
 * Forwards session, screen-view and event tracking to the analytics wrapper held in ga, but only
 * while isOn is set; quitting the app ends the session.
 */
using UnityEngine;

/// <summary>
/// グーグルアナリティクス管理クラス
/// </summary>
public class GoogleAnalyticsController : SingletonMonoBehaviour<GoogleAnalyticsController> {
	public CGoogleAnalytics ga;
	/// <summary>
	/// Starts true; init() reads it and init(bool) overwrites it.
	/// </summary>
	private bool _init = true;
	public bool isOn = false;

	public bool init(){
		return _init;
	}

	public void init(bool b){
		_init = b;
	}
	
	public void sessionStarts(){
		if (isOn) {
			ga.analytics.TrackSession (true);
		}
	}

	public void sessionEnds(){
		if (isOn) {
			ga.analytics.TrackSession (false);
		}
	}

	public void TrackView(string viewName){
		if (isOn) {
			ga.analytics.TrackAppview(viewName);
		}
	}

	public void TrackEvent(string categoly,string label,string action,int num){
		if (isOn) {
			ga.analytics.TrackEvent(categoly,label,action,num);
		}
	}

	void OnApplicationQuit(){
		sessionEnds ();
	}

}
