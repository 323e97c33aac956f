/*
 * Generic singleton base: Instance returns the cached or first found T, and when none exists it
 * instantiates the Sound/BGMManager prefab from Resources.
 */
using UnityEngine;

public class SingletonBGMBehaviour<T> : MonoBehaviour 
	where T : SingletonBGMBehaviour<T> {

	protected static T instance;

	public static T Instance {
		get {
			if (instance == null) {
				instance = (T)FindObjectOfType (typeof(T));
				if (instance == null) {
					Instantiate (Resources.Load ("Sound/BGMManager"));
				}
			}
			return instance;
		}
	}

	protected void Awake() {
		CheckInstance();
	}

	protected bool CheckInstance() {
		if (instance == null) {
			instance = (T)this;
			return true;
		}
		else if (Instance == this) {
			return true;
		}
		// Destroys only this duplicate component, leaving its GameObject in place, and reports
		// false.
		UnityEngine.Object.Destroy (this);
		return false;
	}

}
