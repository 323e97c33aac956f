/*
 * Spawns player and enemy copies under a shared layer object at fixed frame intervals. Players are
 * placed at local x 5 and enemies at local x -5. Each copy gets a random animator controller from
 * its own list. The two counters run independently, so each spawn rate is set on its own.
 */
using UnityEngine;

public class CreateChara : MonoBehaviour
{
    public GameObject layer;

    public GameObject player;
    public GameObject enemy;

    private int countPlayer = 0;
    private int countEnemy = 0; 

    public int countPlayerDelay = 100;
    public int countEnemyDelay = 100;
    
    public RuntimeAnimatorController[] playerAnimList;
    public RuntimeAnimatorController[] enemyAnimList;
    

    void Start ()
    {

    }
    
    // Update is called once per frame
    void Update ()
    {
        // Update calls are counted, not seconds, so the spawn rate follows the frame rate; with a
        // delay of 100 a player appears on frames 100, 200 and so on.
        countPlayer++;
        if (countPlayer == countPlayerDelay) {
            createPlayer ();
            countPlayer = 0;
        }

        countEnemy++;
        if (countEnemy == countEnemyDelay) {
            createEnemy ();
            countEnemy = 0;
        }
    }

    private void createPlayer () {
        GameObject newOBJ = (GameObject)Instantiate (player);
        // The object is parented before its position is set, so the x written below is relative to
        // layer, and y and z keep their values after parenting.
        newOBJ.transform.parent = layer.transform;
        Vector3 p = newOBJ.transform.localPosition;
        p.x = 5.0f;
        newOBJ.transform.localPosition = p;

        //alea
        int num = Random.Range (0, playerAnimList.Length);
        // The integer overload of Random.Range excludes its upper bound, so num is a valid index
        // into playerAnimList.
        Animator anim = newOBJ.GetComponent<Animator> ();
        anim.runtimeAnimatorController = playerAnimList [num];
        
    }

    private void createEnemy () {
        GameObject newOBJ = (GameObject)Instantiate (enemy);
        newOBJ.transform.parent = layer.transform;
        Vector3 p = newOBJ.transform.localPosition;
        p.x = -5.0f;
        newOBJ.transform.localPosition = p;

        //alea
        int num = Random.Range (0, enemyAnimList.Length);
        Animator anim = newOBJ.GetComponent<Animator> ();
        anim.runtimeAnimatorController = enemyAnimList [num];
        
    }

}
