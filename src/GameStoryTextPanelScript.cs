/*
 * Adjusts the story text panel: setEnding moves it to a fixed local position, and the two other
 * methods swap its Kouhoukan child's sprite between kouhoukan1 and kouhoukan2.
 */
using UnityEngine;

public class GameStoryTextPanelScript : MonoBehaviour {

	/// <summary>
	/// ミッションクリアテキストの表示位置調整
	/// </summary>
	public void setEnding(){
		this.gameObject.transform.localPosition =  new Vector3 (0, -17.06f, 0);
	}
	
	/// <summary>
	/// エンディングテキストパネルの後半テキスト表示
	/// </summary>
	public void kouhoukanStart(){
		this.gameObject.transform.FindChild ("Kouhoukan").gameObject.GetComponent<UISprite> ().spriteName = "kouhoukan1";
	}
	
	/// <summary>
	/// エンディングテキストパネルの後半テキスト表示
	/// </summary>
	public void kouhoukanClear(){
		this.gameObject.transform.FindChild ("Kouhoukan").gameObject.GetComponent<UISprite> ().spriteName = "kouhoukan2";

	}

}
