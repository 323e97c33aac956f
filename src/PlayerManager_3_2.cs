/*
 * Reports one tap to MasterController for each mouse press while play runs and the start window is
 * gone, so presses during the briefing are not counted.
 */
using UnityEngine;

/// <summary>
/// 3-2 武器弾薬隊員 プレイヤ制御 タップ数を数える（評価はタップ数）
/// </summary>
public class PlayerManager_3_2 : MonoBehaviour {

	void Update () {
		if(MasterController.Instance.isPlaying && !GameController_3_2.Instance.isShowingStartWindow){
			if(Input.GetMouseButtonDown(0)){
				MasterController.Instance.tapCount();
			}
		}
	}
}
