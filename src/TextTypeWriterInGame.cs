/*
 * Types the stage briefing and advances it on mouse presses. At step 1 a press types message 1 and
 * shows the guest; at step 2 it shows the start button and sets step to 0, after which presses are
 * ignored. startEndingText types the ending with step 0, so presses do not advance it.
 */
using UnityEngine;

/// <summary>
/// ステージ中の説明テキスト タップで次の説明、ゲストの表示、スタートボタンの表示と進む
/// </summary>
public class TextTypeWriterInGame : TextTypeWriterInStoryOp {

	//0:タップ待ちなし 1:説明1を表示中 2:説明2を表示中
	private int step;
	private GameStartWindow gameStartWindow;

	/// <summary>
	/// ステージ開始時の説明
	/// </summary>
	public override void startOpeningText(){
		// The window is reached through FindChild under UI Root, which also finds an inactive
		// child.
		gameStartWindow = GameObject.Find("UI Root").transform.FindChild("Panel/GameStartWindow").GetComponent<GameStartWindow>();
		step = 1;
		type(OpeningTypeList.getMessage(0));
	}

	/// <summary>
	/// ステージクリア時のテキスト
	/// </summary>
	public void startEndingText(){
		step = 0;
		type(EndingTypeList.getMessage());
	}

	protected override void Update(){
		base.Update();
		// Each press moves only one step, because step changes inside the same branch.
		if(step > 0 && Input.GetMouseButtonDown(0)){
			if(step == 1){
				type(OpeningTypeList.getMessage(1));
				gameStartWindow.showGuest();
				step = 2;
			}else{
				gameStartWindow.showStartBtn();
				step = 0;
			}
		}
	}
}
