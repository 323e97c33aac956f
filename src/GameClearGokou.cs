using UnityEngine;

public class GameClearGokou : MonoBehaviour
{

    // Use this for initialization
    void Start ()
    {

    }
    
    // Update is called once per frame
    void Update ()
    {
        // Turns 0.1 degrees clockwise per frame, so the speed follows the frame rate.
        this.gameObject.transform.Rotate (0,0,-0.1f);
    }
}
