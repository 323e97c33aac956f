/*
 * Marks the FishManager_1_2 on its parent as done, which PlayerManager_1_2 later checks, then
 * deactivates its own object.
 */
using UnityEngine;

public class FishEventSender_1_2 : MonoBehaviour
{
	private GameObject parentObj;
	private FishManager_1_2 fish;
	// Use this for initialization
	void Awake ()
	{
		parentObj = this.transform.parent.gameObject;
		fish = parentObj.GetComponent<FishManager_1_2>();
	
	}
	
	public void sendEvnet(){
		fish.done();
		gameObject.SetActive(false);
	}
	
}
