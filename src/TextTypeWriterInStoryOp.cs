/*
 * Shows a story's opening message on the attached UILabel a few characters per frame. Calling type
 * with a new text resets it to empty and starts the reveal again.
 */
using UnityEngine;

/// <summary>
/// ミッション開始画面のテキストを数文字ずつ表示する
/// </summary>
public class TextTypeWriterInStoryOp : MonoBehaviour {

	//1フレームに表示する文字数
	const int TYPE_SPEED = 2;

	protected UILabel label;
	private string message = string.Empty;
	private int length;

	void Awake(){
		label = GetComponent<UILabel>();
	}

	/// <summary>
	/// ミッションの説明を表示開始
	/// </summary>
	public virtual void startOpeningText(){
		type(OpeningTypeList.getStoryMessage(TempData.storyNo));
	}

	/// <summary>
	/// 表示するテキストを切り替えて最初から表示する
	/// </summary>
	protected void type(string str){
		message = str;
		length = 0;
		label.text = string.Empty;
	}

	protected virtual void Update(){
		if(length < message.Length){
			// Clamped so the last step stops at the end of the text: a 5-character text shows 2,
			// 4, then 5 characters over three frames.
			length = Mathf.Min(length + TYPE_SPEED, message.Length);
			label.text = message.Substring(0, length);
		}
	}
}
