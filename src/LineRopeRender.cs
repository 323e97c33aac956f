/*
 * Builds a physics rope in Awake. A chain of runtime objects, each with a Rigidbody,
 * SphereCollider and CharacterJoint, is spread from this object to target. Every LateUpdate copies
 * the chain's positions into the LineRenderer, and the middle joint, which is kinematic, is placed
 * at the midpoint of the two ends. Update makes the line width pulse while beat is set by
 * GameController_3_4. OnDestroy destroys the joint objects.
 */
using UnityEngine;

[RequireComponent (typeof (LineRenderer))]
[RequireComponent (typeof (Rigidbody))]
public class LineRopeRender: MonoBehaviour {
	public Transform target;
	public float resolution = 0.5f;
	public float ropeDrag = 0.1f;
	public float ropeMass = 0.1f;
	float ropeColRadius = 0.08f;
	public Vector3 swingAxis = new Vector3(1f,1f,1f);
	float lowTwistLimit = -100f;
	float highTwistLimit = 100f;
	float swing1Limit = 20f;
	private Vector3[] segmentPos;
	private GameObject[] joints;
	private LineRenderer line;
	private int segments;
	private bool rope;


        private float linestartwidth = 0.1f;
        private float lineendwidth = 0.1f;
        private int middlePoint;
        private float t;
        public bool beat = false;



	void Awake() {
		BuildRope();
	}

	void LateUpdate() {
		if (rope){

			for (int i = 0; i < segments; i++) {
				if (i==0){
					line.SetPosition(i, transform.position);
				}else{
					if (i == segments-1){
						line.SetPosition(i, target.transform.position);
					}else{
						line.SetPosition(i, joints[i].transform.position);
					}
				}
			}

			line.enabled = true;
		}else{
			line.enabled = false;
		}
                
                if(rope) {
                    
                    // Because the middle joint is kinematic, moving it here pins the rope's centre
                    // halfway between the ends whatever the physics does.
                    joints[middlePoint].transform.position = ( this.transform.position + target.transform.position ) / 2;
                }
	}

	void BuildRope(){

		line = gameObject.GetComponent<LineRenderer>();
                segments = 24;
                // With 24 segments, the middle joint is index 12.
                middlePoint = segments / 2;


		// Vertex 0 is drawn at this object and the last vertex at target; joints[0] is never
		// created, so index 0 stays null.
		line.SetVertexCount (segments);

		segmentPos = new Vector3[segments];
		joints = new GameObject[segments];

		segmentPos[0] = transform.position;
		segmentPos[segments-1] = target.position;

		int totaldist = segments - 1;

		// Splits the span into 23 equal steps; joints 1 to 23 are placed at step i, so joint 23
		// starts exactly at target.
		Vector3 segmentOffset = (target.position - transform.position)/totaldist;
		for (int i = 1; i < segments; i++) {
			Vector3 position = (segmentOffset * i) + transform.position;
			segmentPos[i] = position;
			AddJointPhysics(i);
		}

		// The target is joined to the last joint, which closes the chain from this object's
		// rigidbody to target.
		CharacterJoint characterJoint = target.gameObject.AddComponent<CharacterJoint>();
		characterJoint.connectedBody = joints[joints.Length-1].transform.rigidbody;
		characterJoint.swingAxis = swingAxis;
		// SoftJointLimit is a struct, so each limit is read, changed and written back; changing
		// only the local copy would leave the joint unchanged.
		SoftJointLimit jointLimit = characterJoint.lowTwistLimit;
		jointLimit.limit = this.lowTwistLimit;
		characterJoint.lowTwistLimit = jointLimit;
		jointLimit = characterJoint.highTwistLimit;
		jointLimit.limit = highTwistLimit;
		characterJoint.highTwistLimit = jointLimit;
		jointLimit = characterJoint.swing1Limit;
		jointLimit.limit = swing1Limit;
		characterJoint.swing1Limit = jointLimit;

                rope = true;
	}

	void AddJointPhysics(int n){

		joints[n] = new GameObject("Joint_"+n);
		joints[n].transform.parent = transform.parent;
		Rigidbody rigidbody = joints[n].AddComponent<Rigidbody>();
		SphereCollider sphereCollider = joints[n].AddComponent<SphereCollider>();
		CharacterJoint characterJoint = joints[n].AddComponent<CharacterJoint>();

		characterJoint.swingAxis = swingAxis;
		SoftJointLimit jointLimit = characterJoint.lowTwistLimit;
		jointLimit.limit = this.lowTwistLimit;
		characterJoint.lowTwistLimit = jointLimit;
		jointLimit = characterJoint.highTwistLimit;
		jointLimit.limit = highTwistLimit;
		characterJoint.highTwistLimit = jointLimit;
		jointLimit = characterJoint.swing1Limit;
		jointLimit.limit = swing1Limit;
		characterJoint.swing1Limit = jointLimit;

		joints[n].transform.position = segmentPos[n];
		rigidbody.drag = ropeDrag;
		rigidbody.mass = ropeMass;
		sphereCollider.radius = ropeColRadius;
		
		if (n == 1){
			// The first joint hangs from this object's own Rigidbody, which the RequireComponent
			// attribute guarantees.
			characterJoint.connectedBody = transform.rigidbody;
		}else{
			characterJoint.connectedBody = joints[n-1].rigidbody;
		}


                if( n == middlePoint ) {
                    joints[n].rigidbody.isKinematic = true;
                }
	}

	void Update() {
        if (beat)
        {
            // t grows 5 degrees a frame, so one pulse lasts 72 frames. Both widths swing between
            // 0.09 and 0.21, with the end a quarter cycle behind the start.
            t += 5;
            linestartwidth = Mathf.Cos(t * Mathf.Deg2Rad) * 0.06F + 0.15F;
            lineendwidth = Mathf.Cos((t + 90) * Mathf.Deg2Rad) * 0.06F + 0.15F;

            
        }
        else {
            linestartwidth = 0.15F;
            lineendwidth = 0.15F;
        }
        line.SetWidth(linestartwidth, lineendwidth);

	}

	void DestroyRope(){
		rope = false;
		for (int i = 0; i < joints.Length; i++) {
			Destroy(joints[i]);
		}
		segmentPos = new Vector3[0];
		joints = new GameObject[0];
		segments = 0;
	}

	void OnDestroy(){
		DestroyRope();
	}
}
