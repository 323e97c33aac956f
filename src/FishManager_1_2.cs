/*
 * Hides its fish and spray children at start; show or showRightNow reveals the spray and starts a
 * per-frame count, and the fish appears with a sound when the count equals a random jumpTime.
 */
using UnityEngine;

public class FishManager_1_2 : MonoBehaviour
{
	
	private GameObject fish;
	private GameObject bubble;
	private int counter = 0;
	private bool isShowing= false;
	public bool isDone = false;
	
	void Start ()
	{
		fish = gameObject.transform.FindChild("1-2_fish").gameObject;
		bubble = gameObject.transform.FindChild("1-2_whalespray").gameObject;
		fish.SetActive(false);
		bubble.SetActive(false);
	}
	
	public void done(){
		isDone = true;
	}
	private int jumpTime;
	public void show()
	{
		// Integer Random.Range excludes its upper bound, so jumpTime is 210 to 229 here and 70 to
		// 79 in showRightNow.
		jumpTime = Random.Range(210,230);
		bubble.SetActive(true);
		isShowing = true;
	}
	
	public void showRightNow()
	{
		jumpTime = Random.Range(70,80);
		bubble.SetActive(true);
		isShowing = true;
	}
	void Update(){
		if(isShowing)
		{
			counter++;
			if(counter == jumpTime)
			{
				fish.SetActive(true);
				SingletonMonoBehaviour<SEManager>.Instance.PlaySE("se_poyon");
			}
		}
	}
}
