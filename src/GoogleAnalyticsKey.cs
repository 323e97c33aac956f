using UnityEngine;

/// <summary>
/// Google analytics key.
/// </summary>
public class GoogleAnalyticsKey : MonoBehaviour
{
	//タイトル
	public static string OPENING = "00_opening"; //タイトル画面
	/// <summary>
	/// Screen names carry a two-digit prefix that follows the grouping comments. The fields are
	/// static, not const, so code may reassign them.
	/// </summary>
	public static string MAINMENU = "10_main"; // メインメニュー
	public static string HOWTO = "11_howto"; // あそびかた
	public static string COLLECTION = "12_collection"; // しゅうごう
	public static string JOBLIST = "13_joblist"; // みずからそとから
	public static string SETTING = "14_setting"; // せってい
	public static string SHINDAN = "15_shindan"; //リセットちゅうだん
	//ミッションセレクト
	public static string MISSION = "20_mission"; // ミッションセレクト
	public static string STAGE = "21_stage"; // ステージセレクト
	//ゲームイベント
	public static string MISSIONSTART = "mission_start"; // ミッションスタート
	public static string START = "start";
	public static string CLEAR = "clear";
	public static string ALLCLEAR = "allclear";
}
