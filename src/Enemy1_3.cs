/*
 * Moves its parent left at speed units per second and spins itself about z, starting from a random
 * angle at a random 0 to 3 degrees per frame, only while MasterController reports isPlaying.
 */
using UnityEngine;

public class Enemy1_3 : MonoBehaviour
{
	
	public float speed = 1f;                    
	
	private float euler = 0;
	private float rotateSpeed;
	
	private GameObject parent;

	
	// Use this for initialization
	void Start ()
	{
		parent = this.gameObject.transform.parent.gameObject;
		euler = Random.Range(0,360);
		rotateSpeed = Random.Range(0.0f,3.0f);
	}
	

	void Update ()
	{	
		if(SingletonMonoBehaviour<MasterController>.Instance.isPlaying)
		{
			parent.transform.Translate(Vector3.left * speed * Time.deltaTime);

			euler += rotateSpeed;
			// Wraps to 0 once the angle passes 360.
			if(euler > 360)
			{
				euler = 0;
			}
				

			this.gameObject.transform.rotation
			= Quaternion.Euler(	0,
								0,
								euler
								);	
		}

	}
}
