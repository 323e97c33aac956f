/*
 * Switches a slider thumb between its focused and unfocused look. focus swaps the sprite animation
 * prefix, the Animator's "no" value and the visibility of the oil child, then restarts the
 * animation. playSE plays a sound only while play is running and the start window is closed.
 * stopSE drops the Animator back to 0.
 */
using UnityEngine;

public class DistanceSlider_3_4 : MonoBehaviour {
	
	GameObject thumb;
	UISpriteAnimation spriteAnimation;
	UISprite sprite;
	GameObject oilAnim;
	
	public bool isFocus;

	// Use this for initialization
	void Start () {
		thumb = transform.FindChild("Thumb").gameObject;
		spriteAnimation = thumb.GetComponent<UISpriteAnimation>();
		sprite = thumb.GetComponent<UISprite>();
		oilAnim = thumb.transform.FindChild("Oil").gameObject;
		focus(false);
	}
	
	/// <summary>
	/// Only a real change in state restarts the animation. Start calls focus(false) without
	/// touching isFocus, which stays false to match.
	/// </summary>
	public void focusCheck(bool b){
		if(b!=isFocus){
			focus(b);
			isFocus = b;
		}
	}
	public void focus(bool b){
		if(b){
			spriteAnimation.namePrefix = "3-4UI_arrow3";

			GetComponent<Animator>().SetInteger("no", 1);
		}else{
			spriteAnimation.namePrefix = "3-4UI_arrow1";
			// Only the unfocused branch also sets the sprite name directly, so the thumb shows
			// that frame at once instead of waiting for the animation.
			sprite.spriteName = "3-4UI_arrow1";
			GetComponent<Animator>().SetInteger("no", 0);
		}
			oilAnim.SetActive(b);
		spriteAnimation.Play();
	}
	
	public void playSE(){
		if(MasterController.Instance.isPlaying && ! GameController_3_4.Instance.isShowingStartWindow){//セレクト中にアニメーションが流れる為、強制ガード
			SEManager.Instance.PlaySE("se_cure");
		}
	}

	public void playSENone(){

	}

	public void stopSE(){
		GetComponent<Animator>().SetInteger("no", 0);
	}
}
