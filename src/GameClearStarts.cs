/*
 * Holds six background star children found by name and pauses each one's TweenAlpha in Awake.
 * FadeOut later enables all six tweens together. Unlike the shines, the stars are never hidden
 * here, so they stay visible until their tweens run.
 */
using UnityEngine;

public class GameClearStarts : MonoBehaviour
{
    private GameObject star1;
    private GameObject star2;
    private GameObject star3;
    private GameObject star4;
    private GameObject star5;
    private GameObject star6;

    // Use this for initialization
    void Awake()
    {

        //get
        star1 = this.gameObject.transform.FindChild ("bg_star1").gameObject;
        star2 = this.gameObject.transform.FindChild ("bg_star2").gameObject;
        star3 = this.gameObject.transform.FindChild ("bg_star3").gameObject;
        star4 = this.gameObject.transform.FindChild ("bg_star4").gameObject;
        star5 = this.gameObject.transform.FindChild ("bg_star5").gameObject;
        star6 = this.gameObject.transform.FindChild ("bg_star6").gameObject;

        //setup
        star1.GetComponent<TweenAlpha> ().enabled = false;
        star2.GetComponent<TweenAlpha> ().enabled = false;
        star3.GetComponent<TweenAlpha> ().enabled = false;
        star4.GetComponent<TweenAlpha> ().enabled = false;
        star5.GetComponent<TweenAlpha> ().enabled = false;
        star6.GetComponent<TweenAlpha> ().enabled = false;

    }

    public void FadeOut()
    {      
        star1.GetComponent<TweenAlpha> ().enabled = true;
        star2.GetComponent<TweenAlpha> ().enabled = true;
        star3.GetComponent<TweenAlpha> ().enabled = true;
        star4.GetComponent<TweenAlpha> ().enabled = true;
        star5.GetComponent<TweenAlpha> ().enabled = true;
        star6.GetComponent<TweenAlpha> ().enabled = true;

    }
}
