/*
 * Animates one grade star. Awake hides the front star at zero scale and hides its background.
 * startBgAnim shows the background. starAnim waits a delay set by its type, then activates the
 * front star, scales it to full size with iTween and plays the matching grade sound.
 */
using UnityEngine;
using System.Collections;

public class Star : MonoBehaviour {

	private GameObject star;
	private GameObject star_bg;
	private TweenAlpha ta;
	
	void Awake(){

		star = base.transform.FindChild("Starfront").gameObject;
		star.transform.localScale = new Vector3(0f,0f,0f);
		star.SetActive(false);

		star_bg = base.transform.FindChild("Starbg").gameObject;
		ta = star_bg.GetComponent<TweenAlpha>();
		star_bg.SetActive(false);

	}

	public void startBgAnim(){
		star_bg.SetActive(true);
	}

	public void starAnim(int type){
		star = base.transform.FindChild("Starfront").gameObject;
		StartCoroutine("delayStarAnimation",type);
		
	}		

	private IEnumerator delayStarAnimation(int type)
	{
		int numberOfFrames;
		string se;

		// Type 1 waits 0 frames, type 2 waits 30 and any other type waits 60, so the stars appear
		// one after another.
		if(type==1){
				numberOfFrames = 0;
				se = "se_grade1";
		}else if(type==2){
				numberOfFrames = 30;
				se = "se_grade2";
		}else{
				numberOfFrames = 60;
				se = "se_grade3";
		}
		while (numberOfFrames > 0) {
			numberOfFrames--;
			yield return null;
		}

		star.SetActive(true);
		iTween.ScaleTo(star,iTween.Hash("x",1,"y",1,"z",1,"time",0.8f,"easetype",iTween.EaseType.easeOutBack));
		SingletonMonoBehaviour<SEManager>.Instance.PlaySE(se);
	}

}
