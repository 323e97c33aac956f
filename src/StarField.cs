/*
 * Shows up to three grade stars: awakeStarBgField looks up Star1 to Star3 and shows their
 * backgrounds, then awakeStarField animates as many stars as the grade.
 */
using UnityEngine;

public class StarField : MonoBehaviour {

	
	private Star star1;
	private Star star2;
	private Star star3;

	public void awakeStarField(int no){
		setStar(no);
	}

	public void awakeStarBgField(){
		star1 = base.transform.FindChild("Star1").gameObject.GetComponent<Star>();
		star2 = base.transform.FindChild("Star2").gameObject.GetComponent<Star>();
		star3 = base.transform.FindChild("Star3").gameObject.GetComponent<Star>();
		star1.startBgAnim();
		star2.startBgAnim();
		star3.startBgAnim();
	}


	/// <summary>
	/// Must follow awakeStarBgField, which fills star1 to star3. A grade of 0 or above 3 shows no
	/// star.
	/// </summary>
	public void setStar(int no){
		if(no==0){
		}
		else if(no==1){
			star1.starAnim(1);
		}else if(no == 2){
			star1.starAnim(1);
			star2.starAnim(2);
		}else if(no == 3){
			star1.starAnim(1);
			star2.starAnim(2);
			star3.starAnim(3);
		}
	}
}
