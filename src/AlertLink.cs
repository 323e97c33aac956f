/*
 * Shows a link popup: onOk activates the child "UI Root" and stores a URL, ok opens that URL
 * through Application.OpenURL and hides the popup, and close just hides it.
 */
using UnityEngine;

public class AlertLink: SingletonAlertBehaviour<AlertLink> {
	private string url;
	public delegate void onStart ();
	private onStart cb;

	public void ok() {
		Application.OpenURL (url);
		this.gameObject.transform.FindChild ("UI Root").gameObject.SetActive (false);
	}

	public void close() {
		this.gameObject.transform.FindChild ("UI Root").gameObject.SetActive (false);
	}

	public void onOk( string _url) {
		this.gameObject.transform.FindChild ("UI Root").gameObject.SetActive (true);
		url = _url;
	}
}
