/// <summary>
/// 職業データ
/// </summary>
public class JobData
{
	/// <summary>
	/// 職業ID
	/// </summary>
	public int id;
	
	/// <summary>
	/// 単位
	/// </summary>
	public int unit = 1;
	
	/// <summary>
	/// 職業名
	/// </summary>
	public string jobName = string.Empty;

	/// <summary>
	/// 詳細
	/// </summary>
	public string detail = string.Empty;
	
	/// <summary>
	/// リンク
	/// </summary>
	public string link = string.Empty;
	
	/// <summary>
	/// 画像URL
	/// </summary>
	public string image = string.Empty;

}
