/*
 * Each frame, draws a two-point LineRenderer on this object between target1 and target2, with both
 * ends forced to z = -2.
 */
using UnityEngine;

public class SurpportLine : MonoBehaviour {

    public GameObject target1;
    public GameObject target2;
    Vector3 vec1;
    Vector3 vec2;

    LineRenderer lineY;

	// Use this for initialization
	void Start () {
        vec1 = new Vector3(0,0,-2);
        vec2 = new Vector3(0,0,-2);
        lineY = gameObject.GetComponent<LineRenderer>();
	}
	
	// Update is called once per frame
	void Update () {
        vec1 = target1.transform.position;
        vec2 = target2.transform.position;
        // The z is fixed so that the line keeps the same depth whatever the targets' z is.
        vec1.z = -2;
        vec2.z = -2;
        
        lineY.SetPosition(0, vec1);
        lineY.SetPosition(1, vec2);

	}
}
