/*
 * Drifts the object around its starting x toward randomly re-picked targets. On first player
 * contact it plays the save animations, increments the player's ahiruCnt, plays a sound and
 * reports to GameController_3_1. In difficult mode a tap may push the target to the opposite side.
 */
using UnityEngine;

public class Duck_3_1 : MonoBehaviour {

	GameObject duck;
	
	GameObject water;

	Animator duckAnim;
	Animator waterAnim;
	
	PlayerManager_3_1 playerScript;

	float cx;
	float sx;
	float xx;
	float xx2;

	int c1;
	int m1 = 60;
	
	public bool isDifficult;
	
	public float dsx = 0.01f;
	public float rr = 1;
	public float speed1 = 30;
	public float speed2 = 30;
	
	bool isOK;
	
	public float difficultRandom = 0.5f;

	// Use this for initialization
	void Awake () {
		// cx stays the fixed centre for all later targets.
		cx = xx = xx2 = transform.localPosition.x;
	}
	
	void Start () {

		duck = transform.FindChild("3-1_duck").gameObject;
		
		water = transform.FindChild("3-1_water_splash").gameObject;

		duckAnim = duck.GetComponent<Animator>();

		waterAnim = water.GetComponent<Animator>();
	
		playerScript = GameObject.FindWithTag("Player").GetComponent<PlayerManager_3_1>();
		
	}
	
	
	void OnTriggerEnter2D(Collider2D c) {
		if (!isOK && c.gameObject.tag == "Player") {
			isOK = true;

			duckAnim.SetTrigger("save");
			waterAnim.SetTrigger("save");
			playerScript.ahiruCnt++;
			

			SingletonMonoBehaviour<SEManager>.Instance.PlaySE("se_poyon");
			SingletonMonoBehaviour<GameController_3_1>.Instance.getDuck();
			
		}

	}
	
	// Update is called once per frame
	void Update () {
		

		if(SingletonMonoBehaviour<MasterController>.Instance.isPlaying)
		{
			Vector3 p = transform.localPosition;
			
			// Two-stage per-frame easing: with speed1 at 30, xx2 closes 1/30 of its gap to xx,
			// then p.x closes 1/speed2 of its gap to xx2.
			xx2 += (xx-xx2)/speed1;
			
			p.x += (xx2-p.x)/speed2;
			
			transform.localPosition = p;
			
			c1++;
			if(c1 >= m1)
			{
				xx = cx + Random.Range(-rr, rr);
				c1 = 0;
				// Integer Range excludes its max, so retargeting happens every 20 to 59 frames.
				m1 = Random.Range(20, 60);
			}
			if(isDifficult)
			{
				
				float ran = Random.Range(0.0f, 1.0f);
				
				// With difficultRandom at 0.5, roughly half of taps take effect.
				if(ran > difficultRandom)
				{
					if(Input.GetMouseButtonDown(0))
					{
						float ran2 = Random.Range(0.0f, 1.0f);
						if(xx2 > 0)
						{
							xx = cx + Random.Range(-rr*1.8f, -rr);
						}
						else
						{
							xx = cx + Random.Range(rr, rr*1.8f);
						}
						c1 = 0;
						m1 = Random.Range(20, 60);
						
						
					}
				}
				
				
			}
		}


		
	}
}
