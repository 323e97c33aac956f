/*
 * Sits on a spawned target below the prefab root. It sets the animation speed, mirrors the target
 * for a right-side spawn, shows its digit through the child "Number" animator, and in NextTarget
 * destroys the whole spawned root and asks GameController_3_5 for the next target. The PlaySE
 * methods play fixed sounds.
 */
using UnityEngine;

public class Target_3_5 : MonoBehaviour {

    public int type = 0;
    private int answer = 0;

    private Animator animator;
    public GameObject numField;

	// Use this for initialization
	void Start () {

	}

    public void setOpposite() {
        numField.transform.localScale = new Vector3(-1,1,1);
        // Mirroring the parent root reverses the target's direction; numField gets its own -1 x
        // scale as well.
        gameObject.transform.parent.gameObject.transform.localScale = new Vector3(-1, 1, 1);
    }

    public void setSpeed( float s ) {
        // The animator is fetched only here.
        animator = gameObject.GetComponent<Animator>();
        animator.speed = s;
    }

    public void NextTarget() {
        // targetNo is raised before addTarget so that the next index is spawned, or the board is
        // shown once three are done.
        Destroy( gameObject.transform.parent.gameObject );
        GameController_3_5.Instance.targetNo ++ ;
        GameController_3_5.Instance.addTarget();
        
    }

    public void selectNumber( int no) {
        answer = no;
        transform.FindChild("Number").gameObject.GetComponent<Animator>().SetInteger("no", no);
    }

    public void PlaySE1()
    {
        SingletonMonoBehaviour<SEManager>.Instance.PlaySE("se_za");
    }

    public void PlaySE2()
    {
        SingletonMonoBehaviour<SEManager>.Instance.PlaySE("se_cure");
    }

    public void PlaySE3()
    {
        SingletonMonoBehaviour<SEManager>.Instance.PlaySE("se_da");
    }

	
	// Update is called once per frame
	void Update () {
	    
	}
}
