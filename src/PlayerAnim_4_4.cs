using UnityEngine;

public class PlayerAnim_4_4 : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Takes no arguments, so it can be triggered by name; plays "se_done".
	/// </summary>
	public void playSE(){
		SEManager.Instance.PlaySE("se_done");	// 4-4
	}
}
