using UnityEngine;

/// <summary>
/// 撃破するとアイテムゲットできるオブジェクト本人のもの
/// </summary>
public class ItemCheckInGame : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
		// The object stays active only while its hidden item is still unowned. checkItem also sets
		// TempData.getCollectionNo, which loadFlag relies on.
		this.gameObject.SetActive ( checkItem() );
	}
	
	/// <summary>
	/// アイテゲット画面の表示
	/// </summary>
	public void loadFlag(){
		//別シーンで表示するために、読み込み 非同期で読み込むわけでもないので、メインシーンの処理の優先度もこちらがチェックを行う。
		Application.LoadLevelAdditive ("get_collection");
		//獲得フラグを保存する。
		Save ();
	}
	
	
	/// <summary>
	/// 新規獲得アイテムがあるかどうかのチェック
	/// </summary>
	/// <returns><c>true</c>, if item was checked, <c>false</c> otherwise.</returns>
	private bool checkItem(){
		TempData.getCollectionNo = calcHideCollectionNo();
		bool flag = !(SaveData.loadCollectionFromId (TempData.getCollectionNo));
		Debug.Log ("checkItem:" + flag);
		return flag;
	}
	
	/// <summary>
	/// 新規アイテムを手に入れたフラグを立てる。読み込んだ結果元データにまで反映していく。
	/// </summary>
	private void Save(){
		SaveData.saveCollection (TempData.getCollectionNo, true);
	}
	
	/// <summary>
	/// 新規アイテムで使用する定数を設定、本来は配列；連想配列といった形でわかりやすい方法が好ましいが、ストーリーとステージで獲得番号が変更可能で
	/// ストーリー番号だけ、ステージ番号だけで数値を判別できない状態のために数値としてベタに挿入、メンテナンス性はよろしくない。
	/// </summary>
	/// <returns>.</returns>
	private int calcHideCollectionNo(){
		// Story 1 gives 26. Story 2 gives 27 on stage 3, else 28. Story 3 gives 29. Any other
		// story gives 30 on stage 2, else 31. -1 is never returned.
		int retNo = -1;
		if (TempData.storyNo == 1) {
			retNo = 26;
		}else if (TempData.storyNo == 2) {
			if(TempData.stageNo == 3) {
				retNo = 27;
			}else {
				retNo = 28;
			}
		}else if (TempData.storyNo == 3) {
			retNo = 29;
		}else if (TempData.stageNo == 2) {
			retNo = 30;
		}else {
			retNo = 31;
		}
		return retNo;
	}
}
