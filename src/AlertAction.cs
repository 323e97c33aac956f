/*
 * Shows a popup by activating the child "UI Root" in onOk, which stores a callback; ok runs that
 * callback and then hides it, while close only hides it.
 */
using UnityEngine;

public class AlertAction: SingletonActionBehaviour<AlertAction> {
	public delegate void onStart ();
	private onStart cb;

	public void ok() {
		cb ();
		this.gameObject.transform.FindChild ("UI Root").gameObject.SetActive (false);
	}

	public void close() {
		this.gameObject.transform.FindChild ("UI Root").gameObject.SetActive (false);
	}

	public void onOk( onStart _cb) {
		this.gameObject.transform.FindChild ("UI Root").gameObject.SetActive (true);
		cb = _cb;
	}
}
