/*
 * Stores settings and progress in PlayerPrefs, one key per value. Flags are kept as 1 or 0 through
 * loadFlag and saveFlag. Stage records use keys built from the story and stage numbers, and each
 * mission keeps a start stage and a count. Every save method calls PlayerPrefs.Save right away,
 * and missing keys read as 0, 0f or the given flag default.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// セーブデータ管理（PlayerPrefsに保存する）
/// </summary>
public static class SaveData {

	/// <summary>
	/// BGM設定（未保存ならON）
	/// </summary>
	public static bool loadBGMFlag(){
		// A missing key reads as on, so music plays until it is turned off.
		return loadFlag("bgm", true);
	}

	public static void saveBGMFlag(bool flag){
		saveFlag("bgm", flag);
	}

	/// <summary>
	/// SE設定（未保存ならON）
	/// </summary>
	public static bool loadSEFlag(){
		return loadFlag("se", true);
	}

	public static void saveSEFlag(bool flag){
		saveFlag("se", flag);
	}

	/// <summary>
	/// ステージ情報の読み込み（未保存なら回数0）
	/// </summary>
	public static StageInfo loadStageInfo(int storyNo, int stageNo){
		// Story 3, stage 2 gives the prefix stage3_2, read as stage3_2_playCount and so on.
		// saveStageInfo builds the same prefix, and the two must match or saved records are not
		// found.
		string key = "stage" + storyNo + "_" + stageNo;
		StageInfo info = new StageInfo();
		info.storyNo = storyNo;
		info.stageNo = stageNo;
		// A stage never saved reads 0 for the counts and grade and 0f for the time.
		info.playCount = PlayerPrefs.GetInt(key + "_playCount");
		info.clearCount = PlayerPrefs.GetInt(key + "_clearCount");
		info.clearTime = PlayerPrefs.GetFloat(key + "_clearTime");
		info.grade = PlayerPrefs.GetInt(key + "_grade");
		return info;
	}

	public static void saveStageInfo(StageInfo info){
		string key = "stage" + info.storyNo + "_" + info.stageNo;
		PlayerPrefs.SetInt(key + "_playCount", info.playCount);
		PlayerPrefs.SetInt(key + "_clearCount", info.clearCount);
		PlayerPrefs.SetFloat(key + "_clearTime", info.clearTime);
		PlayerPrefs.SetInt(key + "_grade", info.grade);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// ミッションのステージ数（ミッション1～3は5ステージ、ミッション4は6ステージ）
	/// </summary>
	public static int getStageNum(int storyNo){
		// Stories 1 to 3 give 5, and any other number gives 6, including 0 or numbers above 4.
		return storyNo < 4 ? 5 : 6;
	}

	/// <summary>
	/// 全21ステージの情報
	/// </summary>
	public static StageInfo[] loadAllStageInfo(){
		List<StageInfo> list = new List<StageInfo>();
		// Gives 5 + 5 + 5 + 6 = 21 entries in story then stage order, so story s, stage n sits at
		// index (s-1)*5 + n - 1.
		for(int storyNo = 1; storyNo <= 4; storyNo++){
			for(int stageNo = 1; stageNo <= getStageNum(storyNo); stageNo++){
				list.Add(loadStageInfo(storyNo, stageNo));
			}
		}
		return list.ToArray();
	}

	/// <summary>
	/// ミッションの途中経過 {開始ステージ, 進んだステージ数}（未保存なら0）
	/// </summary>
	public static List<int> loadMission(int storyNo){
		// Index 0 is the start stage and index 1 is the count. Both read 0 when never saved.
		List<int> data = new List<int>();
		data.Add(PlayerPrefs.GetInt("mission" + storyNo + "_start"));
		data.Add(PlayerPrefs.GetInt("mission" + storyNo + "_cnt"));
		return data;
	}

	public static void saveMission(int storyNo, int startStageNo, int stageCnt){
		//全ステージを終えたミッションは途中経過を残さない
		if(stageCnt >= getStageNum(storyNo)){
			startStageNo = 0;
			stageCnt = 0;
		}
		PlayerPrefs.SetInt("mission" + storyNo + "_start", startStageNo);
		PlayerPrefs.SetInt("mission" + storyNo + "_cnt", stageCnt);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// コレクション獲得フラグ
	/// </summary>
	public static bool loadCollectionFromId(int id){
		return loadFlag("collection" + id, false);
	}

	public static void saveCollection(int id, bool flag){
		saveFlag("collection" + id, flag);
	}

	/// <summary>
	/// 診断解放フラグ
	/// </summary>
	public static bool loadShindanFlag(){
		return loadFlag("shindan", false);
	}

	public static void saveShindanFlag(bool flag){
		saveFlag("shindan", flag);
	}

	/// <summary>
	/// 診断を受けたかどうか
	/// </summary>
	public static bool loadShindanAttentionFlag(){
		return loadFlag("shindanAttention", false);
	}

	public static void saveShindanAttentionFlag(bool flag){
		saveFlag("shindanAttention", flag);
	}

	/// <summary>
	/// マイ職業の番号
	/// </summary>
	public static int loadMyJobNo(){
		return PlayerPrefs.GetInt("myJobNo");
	}

	public static void saveMyJobNo(int no){
		PlayerPrefs.SetInt("myJobNo", no);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// マイ職業を診断した日付 yyyymmdd（未保存なら0）
	/// </summary>
	public static int loadMyJobLastDate(){
		return PlayerPrefs.GetInt("myJobLastDate");
	}

	public static void saveMyJobLastDate(int date){
		PlayerPrefs.SetInt("myJobLastDate", date);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// マイ職業のグラフのパラメータ（5つ）
	/// </summary>
	public static float[] loadMyJobParam(){
		// Always returns five values, and unsaved ones are 0f.
		float[] param = new float[5];
		for(int i = 0; i < param.Length; i++){
			param[i] = PlayerPrefs.GetFloat("myJobParam" + i);
		}
		return param;
	}

	public static void saveMyJobParam(float[] param){
		// Writes one key per array element, but loadMyJobParam reads back only indices 0 to 4.
		for(int i = 0; i < param.Length; i++){
			PlayerPrefs.SetFloat("myJobParam" + i, param[i]);
		}
		PlayerPrefs.Save();
	}

	private static bool loadFlag(string key, bool defaultFlag){
		// Any stored value other than 1 reads as false.
		return PlayerPrefs.GetInt(key, defaultFlag ? 1 : 0) == 1;
	}

	private static void saveFlag(string key, bool flag){
		PlayerPrefs.SetInt(key, flag ? 1 : 0);
		PlayerPrefs.Save();
	}
}
