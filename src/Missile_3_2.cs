/*
 * Stores a type number and copies it to the Animator's "no" value so the display follows it. Start
 * resets the type to 0.
 */
using UnityEngine;

public class Missile_3_2 : MonoBehaviour {
	
	private Animator animator;
	private int type;
	// Use this for initialization
	void Start () {
		animator = gameObject.GetComponent<Animator>();
		setType(0);
	}
	
	public void setType(int no){
		type = no;
		animator.SetInteger("no",type);
	}
	public int getType(){
		return type;		
	}
	void Update () {
	
	}
}
