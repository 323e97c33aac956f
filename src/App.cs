/// <summary>
/// アプリ共通の定数
/// </summary>
public static class App {

	//ステージごとのユニット番号 1:陸 2:海 3:空（行がミッション、列がステージ）
	public static int[,] STAGE_UNIT_NO = new int[,] { {1,2,3,1,2,0},
													  {3,1,2,3,1,0},
													  {2,3,1,2,3,0},
													  {1,2,3,1,2,3} };
}
