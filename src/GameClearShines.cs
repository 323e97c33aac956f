/*
 * Drives six background shine objects found by name under this object. Awake pauses each one's
 * TweenAlpha and hides the object. The startShine methods then reveal the shines one at a time,
 * and FadeOut later enables all six tweens at once. Awake must run before any other method,
 * because they all use the fields it fills.
 */
using UnityEngine;

public class GameClearShines : MonoBehaviour
{
    private GameObject shine1;
    private GameObject shine2;
    private GameObject shine3;
    private GameObject shine4;
    private GameObject shine5;
    private GameObject shine6;

    // Use this for initialization
    void Awake()
    {

        //get
        shine1 = this.gameObject.transform.FindChild ("bg_shine1").gameObject;
        shine2 = this.gameObject.transform.FindChild ("bg_shine2").gameObject;
        shine3 = this.gameObject.transform.FindChild ("bg_shine3").gameObject;
        shine4 = this.gameObject.transform.FindChild ("bg_shine4").gameObject;
        shine5 = this.gameObject.transform.FindChild ("bg_shine5").gameObject;
        shine6 = this.gameObject.transform.FindChild ("bg_shine6").gameObject;

        //setup
        shine1.GetComponent<TweenAlpha> ().enabled = false;
        shine2.GetComponent<TweenAlpha> ().enabled = false;
        shine3.GetComponent<TweenAlpha> ().enabled = false;
        shine4.GetComponent<TweenAlpha> ().enabled = false;
        shine5.GetComponent<TweenAlpha> ().enabled = false;
        shine6.GetComponent<TweenAlpha> ().enabled = false;

        // Each shine stays hidden until its own startShine call.
        shine1.SetActive (false);
        shine2.SetActive (false);
        shine3.SetActive (false);
        shine4.SetActive (false);
        shine5.SetActive (false);
        shine6.SetActive (false);

    }
    public void startShine1(){
        shine1.SetActive (true);
    }
    public void startShine2(){
        shine2.SetActive (true);
    }
    public void startShine3(){
        shine3.SetActive (true);
    }
    public void startShine4(){
        shine4.SetActive (true);
    }
    public void startShine5(){
        shine5.SetActive (true);
    }
    public void startShine6(){
        shine6.SetActive (true);
    }



    /// <summary>
    /// Only tweens on active objects run, so a shine that was never started does not fade until it
    /// is shown.
    /// </summary>
    public void FadeOut(){      
        shine1.GetComponent<TweenAlpha> ().enabled = true;
        shine2.GetComponent<TweenAlpha> ().enabled = true;
        shine3.GetComponent<TweenAlpha> ().enabled = true;
        shine4.GetComponent<TweenAlpha> ().enabled = true;
        shine5.GetComponent<TweenAlpha> ().enabled = true;
        shine6.GetComponent<TweenAlpha> ().enabled = true;
    }

}
