/*
 * Shows the guest for the current story and stage. On Awake, setChara finds the chara child, lets
 * getCharaNo pick a character number and a local position from TempData.storyNo and stageNo,
 * passes the number to the child's Animator as charaNo, moves this object and hides the child.
 * showGuest later fades it in over 0.3 seconds.
 */
using UnityEngine;

public class GuestManager : MonoBehaviour {

	// キャラ番号対応用の定数
	private const int SENTOU = 1;
	private const int KIRISHIMA = 2;
	private const int F2 = 3;
	private const int EISEI = 4;
	private const int ONGAKU = 5;
	private const int E2C = 6;
	private const int JISOU99_155mm = 7;
	private const int SOURYU = 8;
	private const int YUSOUC130H = 9;
	private const int AH64D = 10;

	private GameObject chara;

	private Vector3 pos;

	void Awake(){
		this.setChara();
	}

	/// <summary>
	/// ゲストのフェードイン　表示
	/// </summary>
	public void showGuest(){
		iTween.FadeTo(chara,iTween.Hash("alpha",1,"time",.3f,"easetype","easeOutQuad"));
	}

	
	/// <summary>
	/// キャラクター初期化 表示用フェードアウトon
	/// </summary>
	public void setChara() {
		chara = transform.FindChild("chara").gameObject;
		chara.GetComponent<Animator> ().SetInteger ("charaNo", getCharaNo());
		this.gameObject.transform.localPosition = pos;
		// A 0.01 second fade to alpha 0 keeps the guest hidden until showGuest runs.
		iTween.FadeTo(chara,iTween.Hash("alpha",0,"time",.01f));

	}

	/// <summary>
	/// ゲスト表示 表示位置もを本クラスで管理しているため、対応するゲストの座標のセットも行っている
	/// </summary>
	/// <returns>The chara no.</returns>
	private int getCharaNo() {
		// Reset first, so a story other than 1 to 4 leaves the guest at the origin with character
		// 0.
		pos = new Vector3 (0, 0, 0);
		int returnno = 0;

		if (TempData.storyNo == 1) {
			if(TempData.stageNo == 1){
				pos.x = 148;
				pos.y = -91;
				returnno = SENTOU;
			}else if(TempData.stageNo == 2){
				pos.x = 48;
				pos.y = -91;
				returnno = KIRISHIMA;
			}else if(TempData.stageNo == 3){
				pos.x = 27;
				pos.y = -91;
				returnno = F2;
			}else if(TempData.stageNo == 4){
				pos.x = 122;
				pos.y = -91;
				returnno = EISEI;
			}else{
				// Any stageNo other than 1 to 4, stage 5 included, lands in this branch.
				pos.x = 141;
				pos.y = -91;
				returnno = ONGAKU;
			}
		} else if (TempData.storyNo == 2) {
			if(TempData.stageNo == 1){
				pos.x = 67;
				pos.y = -80;
				returnno = E2C;
			}else if(TempData.stageNo == 2){
				pos.x = 2;
				pos.y = -88;
				returnno = JISOU99_155mm;
			}else if(TempData.stageNo == 3){
				pos.x = 56;
				pos.y = -83;
				returnno = SOURYU;
			}else if(TempData.stageNo == 4){
				pos.x = 36;
				pos.y = -76;
				returnno = YUSOUC130H;
			}else{
				pos.x = 123;
				pos.y = -74;
				returnno = AH64D;
			}
		} else if (TempData.storyNo == 3) {
			// From story 3 on the numbers are literals that continue past AH64D: 11 to 15 here and
			// 16 to 21 in story 4.
			if(TempData.stageNo == 1){
				returnno = 11;
				pos.x = 90;
				pos.y = -94;
			}else if(TempData.stageNo == 2){
				returnno = 12;
				pos.x = 139;
				pos.y = -90;
			}else if(TempData.stageNo == 3){
				returnno = 13;
				pos.x = 35;
				pos.y = -102;
			}else if(TempData.stageNo == 4){
				returnno = 14;
				pos.x = 36;
				pos.y = -95;
			}else{
				returnno = 15;
				pos.x = 52;
				pos.y = -95;
			}
		} else if (TempData.storyNo == 4) {
			if(TempData.stageNo == 1){
				returnno = 16;
				pos.x = 130;
				pos.y = -88;
			}else if(TempData.stageNo == 2){
				returnno = 17;
				pos.x = 47;
				pos.y = -92;
			}else if(TempData.stageNo == 3){
				returnno = 18;
				pos.x = 144;
				pos.y = -88;
			}else if(TempData.stageNo == 4){
				returnno = 19;
				pos.x = 32;
				pos.y = -96;
			}else if(TempData.stageNo == 5){
				returnno = 20;
				pos.x = 27;
				pos.y = -82;
			}else{
				// Only story 4 has a separate stage 5, so this sixth guest covers stage 6 and any
				// other stage number.
				returnno = 21;
				pos.x = 100;
				pos.y = -94;
			}
		}
		return returnno;
	}
}
