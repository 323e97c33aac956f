/*
 * Loads two item tables and a job list from Resources on wake and hands them out through getters.
 */
using UnityEngine;

public class ExcelManager : SingletonMonoBehaviour<ExcelManager> {

	Entity_item1 item1;
	Entity_item1 item2;
	Entity_ground ground;
	void Awake () {
		item1 = Resources.Load<Entity_item1> ("excelData/item1");
		item2 = Resources.Load<Entity_item1> ("excelData/item2");
		ground = Resources.Load<Entity_ground> ("Data/job_list");
	}

	public Entity_item1 getData1(){
		// A missing or destroyed asset makes the getter rerun Awake, which reloads all three
		// assets, not only this one.
		if (!item1) {
			Awake ();
		}
		return item1;
	}

	public Entity_item1 getData2(){
		if (!item2) {
			Awake ();
		}
		return item2;
	}

	public Entity_ground getJobList(){
		if (!ground) {
			Awake ();
		}
		return ground;
	}

	// Update is called once per frame
	void Update () {
	
	}
}
