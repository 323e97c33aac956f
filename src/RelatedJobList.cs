/*
 * Builds the related-job cards under this object for one diagnosis result. init loads the
 * diagnosis table and the three unit job tables, and must run before setJobList. setJobList reads
 * up to three job ids and units from the diagnosis row, looks each id up in its unit's table and
 * passes the data to createItem. createItem clones JobItem, places it according to how many jobs
 * there are, and fills in its photo, name, detail, link and mark.
 */
using UnityEngine;

public class RelatedJobList : MonoBehaviour {

	public GameObject JobItem;
	
	private Entity_shindan dataList;

	private Entity_ground ground;
	private Entity_ground marine;
	private Entity_ground air;
	
	private JobData[] jobList;

	/// <summary>
	/// Holds the number of non-zero job ids. createItem reads it for the horizontal layout, so
	/// setJobList counts all three before creating any item.
	/// </summary>
	private int jobNum = 0;
	
	// Use this for initialization
	void Start () {
	
	}
	
	public void init(){
		dataList = Resources.Load<Entity_shindan>("Data/shindan");


		ground = Resources.Load<Entity_ground>("Data/ground");
		marine = Resources.Load<Entity_ground>("Data/marine");
		air = Resources.Load<Entity_ground>("Data/air");

		Debug.Log(dataList.param.Count);
		Debug.Log(ground.param.Count);
	}

	// Update is called once per frame
	void Update () {
	
	}

	public void setJobList(int n){
		// n => 診断番号

		jobList = new JobData[3];

		// n is the 1-based diagnosis number, so job 1 reads row 0.
		Entity_shindan.Param shindan = dataList.param[n-1];

		if(shindan.job1_id != 0) jobNum++;
		if(shindan.job2_id != 0) jobNum++;
		if(shindan.job3_id != 0) jobNum++;

		// 職情報
		if(shindan.job1_id != 0){
			JobData jobData = new JobData();
			Entity_ground data =selectJobList(shindan.job1_unit);

			// Searches linearly for the id. If none matches, jobData keeps its default fields and
			// a card is still created.
			for(int i=0; i<data.param.Count; i++){
				if(data.param[i].id == shindan.job1_id){
					jobData.id = data.param[i].id;
					jobData.jobName = data.param[i].jobName;
					jobData.image = data.param[i].image;
					jobData.detail = data.param[i].detail;
					jobData.link = data.param[i].link;

					jobData.unit = shindan.job1_unit;
					break;
				}
			}

			createItem(1,jobData);
		}


		if(shindan.job2_id != 0){
			JobData jobData = new JobData();
			Entity_ground data =selectJobList(shindan.job2_unit);
			
			for(int i=0; i<data.param.Count; i++){
				if(data.param[i].id == shindan.job2_id){
					jobData.id = data.param[i].id;
					jobData.jobName = data.param[i].jobName;
					jobData.image = data.param[i].image;
					jobData.detail = data.param[i].detail;
					jobData.link = data.param[i].link;
					
					jobData.unit = shindan.job2_unit;
					break;
				}
			}
			
			createItem(2,jobData);
		}
		
		if(shindan.job3_id != 0){
			JobData jobData = new JobData();
			Entity_ground data =selectJobList(shindan.job3_unit);
			
			for(int i=0; i<data.param.Count; i++){
				if(data.param[i].id == shindan.job3_id){
					jobData.id = data.param[i].id;
					jobData.jobName = data.param[i].jobName;
					jobData.image = data.param[i].image;
					jobData.detail = data.param[i].detail;
					jobData.link = data.param[i].link;
					
					jobData.unit = shindan.job3_unit;
					break;
				}
			}
			
			createItem(3,jobData);
		}
	}

	private void createItem(int no, JobData jd){
		GameObject obj = (GameObject)Instantiate(JobItem);
		obj.transform.parent = this.gameObject.transform;
		obj.transform.localScale = Vector3.one;

		Vector3 pos = obj.transform.localPosition;
		
		if(jobNum == 1){
			pos.x = 0;
		}else if(jobNum == 2){
			// Two cards sit at x = -190 and 180; three sit at -370, 0 and 370, each 370 apart. A
			// single card is centered whatever its slot.
			pos.x = (no-1)*370 - 190;
		}else{
			pos.x = (no-1)*370 - 370;
		}
		
		pos.y = -48;
		obj.transform.localPosition = pos;

		// 写真切り替え
		GameObject photo = obj.transform.Find("Photo").gameObject;
		UITexture tex = photo.GetComponent<UITexture>();
		tex.mainTexture = Resources.Load("job/photo/"+jd.image) as Texture2D;

		// 名前切り替え
		GameObject name0 = obj.transform.Find("Name2").gameObject;
		UILabel l = name0.GetComponent<UILabel>();
		l.text = jd.jobName;

		GameObject name = obj.transform.Find("Name").gameObject;
		// The card shows its name through Name2, and the Name child is hidden.
		name.SetActive(false);

		// 解説切り替え
		GameObject detail = obj.transform.Find("Detail").gameObject;
		UILabel label = detail.GetComponent<UILabel>();
		label.text = jd.detail;

		// リンクの切り替え
		GameObject link = obj.transform.Find("LinkBtn").gameObject;
		JobLinkBtn btn = link.GetComponent<JobLinkBtn>();
		btn.link = jd.link;

		// アイコンの切り替え
		GameObject mark = obj.transform.Find("Mark").gameObject;
		UISprite sprite = mark.GetComponent<UISprite>();
		Debug.Log("jd.unit:" + jd.unit);
		// Unit 2 gives the sprite "joblist_mark_unit2".
		sprite.spriteName = "joblist_mark_unit"+jd.unit;
	}

	private Entity_ground selectJobList(int unit){
		// Unit 1 maps to ground, 2 to marine, and any other value to air.
		if(unit == 1){
			return ground;
		}else if(unit == 2){
			return marine;
		}else{
			return air;
		}
	}
}
