/*
 * Destroys whatever enters its 2D trigger, spawns a randomly offset and scaled effect under itself
 * if the previous one is gone, and adds a point on the player's PlayerManager_2_5 while
 * MasterController reports play.
 */
using UnityEngine;

public class Can_2_5 : MonoBehaviour {
	GameObject player;
	PlayerManager_2_5 playerManager;
	
	GameObject effectPos;
	public GameObject effect;
	GameObject checkObj;
	Vector3 randomPos = new Vector3 (1, 1, 1);
	Vector3 randomScale = new Vector3(1,1,1);

	
	// Use this for initialization
	void Start () {
		effectPos = transform.FindChild("EffectPos").gameObject;
		playerManager = GameObject.FindWithTag("Player").GetComponent<PlayerManager_2_5>();
	}
	
	public void showEffect(){
		
		GameObject obj = Instantiate(effect) as GameObject ;
		
		Vector3 originPos = effectPos.transform.position;
		
		// Offsets stay within 0 to 0.7 to the right and ±0.4 vertically, and z keeps its initial
		// 1.
		randomPos.x = UnityEngine.Random.Range(0.0f, 0.7f);
		randomPos.y = UnityEngine.Random.Range(-0.4f, 0.4f);
		
		randomScale.x = randomScale.y =  UnityEngine.Random.Range(0.6f, 0.9f);
		
		obj.transform.localPosition = originPos + randomPos;
		obj.transform.localScale = randomScale;
		
		obj.transform.parent = gameObject.transform;
		
		checkObj = obj;
	}
	
	void OnTriggerEnter2D(Collider2D c){
		
		
		Destroy(c.gameObject);
		
		// Unity's null check is true once the object in checkObj has been destroyed.
		if(checkObj == null) showEffect();
		
		
		if(SingletonMonoBehaviour<MasterController>.Instance.isPlaying)
		{
			playerManager.setPoint();
		}

		
	}
}
