/*
 * Picks, at most once per calendar day, a job number from the player's stage records and five
 * random parameter values, and saves both through SaveData. calc sorts stages by grade and then
 * clear count, and gathers stage numbers from the leading groups of equal grade and count until it
 * has five. If it still has fewer than five, it pads the list from the remaining cleared stages.
 * It then drops the previous number when another candidate exists and picks one at random. It
 * returns true only when it rolled and saved new values.
 */
using UnityEngine;
using System.Linq;
using System;
using System.Collections.Generic;

public class MyJobCalc : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public static bool calc(){
		// Packs the date as year*10000+month*100+day, so a later calendar day always compares
		// greater. A new roll happens only when today is greater than the saved date.
		int today = System.DateTime.Today.Year * 10000 + System.DateTime.Today.Month * 100 + System.DateTime.Today.Day;

		int lastNo = SaveData.loadMyJobNo();

		int prevDay = SaveData.loadMyJobLastDate();

		if(today > prevDay){

			StageInfo[] datas = SaveData.loadAllStageInfo();
			// OrderBy is stable, so re-sorting by grade keeps clear count descending within each
			// grade; the result is ordered by grade first, then by clear count.
			StageInfo[] clearList = datas.OrderByDescending(n=>n.clearCount).OrderByDescending(n=>n.grade).ToArray();
			
			List<int> list = new List<int>();
			
			// データ検索
			StageInfo last = clearList[0];
			
			Debug.Log("========================");
			int cnt = 0;
			int startCnt = 0; // GradeがlastのGradeと一致しなくなった位置

			for(int i=0; i<clearList.Length; i++){
				StageInfo data = clearList[i];
				if(data.grade == last.grade && data.clearCount == last.clearCount && data.clearCount > 0){
					// The stage number is (storyNo-1)*5+stageNo, with five stages per story: story
					// 2, stage 3 gives 8.
					list.Add((data.storyNo-1) * 5 + data.stageNo);
					startCnt++;
				}else{
					break;
				}
				cnt++;
			}
			
			if(list.Count >= 5){
				// 5個以上あったら抜ける
			}else{
				// 次のGradeとクリア回数で比較してみる
				last = clearList[startCnt];
				
				int startCnt2 = 0;
				for(int i=cnt; i<clearList.Length; i++){
					StageInfo data = clearList[i];
					if(data.grade == last.grade && data.clearCount == last.clearCount && data.clearCount > 0){
						list.Add((data.storyNo-1) * 5 + data.stageNo);
						startCnt2++;
					}else{
						break;
					}
					cnt++;
				}
				
				if(list.Count >= 5){
					// 5個以上あったら抜ける
				}else{
					// 次のGradeとクリア回数で比較してみる
					last = clearList[cnt];
					
					int cnt3 = startCnt2;
					for(int i=cnt; i<clearList.Length; i++){
						StageInfo data = clearList[i];
						if(data.grade == last.grade && data.clearCount == last.clearCount && data.clearCount > 0){
							list.Add((data.storyNo-1) * 5 + data.stageNo);
							cnt3++;
						}else{
							break;
						}
						cnt++;
					}
					// 3回目までに終わらないのはありえないのでそのまま採用
					if(list.Count < 5){

						
						// 3回目が終了した位置
						for(int i=cnt3; i<clearList.Length; i++){
							StageInfo data = clearList[i];
							if(data.clearCount > 0){
								int no2 = (data.storyNo-1) * 5 + data.stageNo;
								if(!list.Contains(no2)){
									// 追加されていなかったら変更する
									list.Add(no2);
								}
							}
						}
					}
				}
			}

			// 1つも入っていない場合は最初から回してみる
			if(list.Count == 0){
				list.Add(1);
			}

			// 前回と同じ番号が使われないようにする
			for(int i=0; i<list.Count; i++){
				// Removes only the first match, and never the sole remaining candidate.
				if(list[i] == lastNo && list.Count > 1){
					list.RemoveAt(i);
					break;
				}
			}
			
			int no =list[UnityEngine.Random.Range(0, list.Count)];
			
			SaveData.saveMyJobNo(no);
			SaveData.saveMyJobLastDate(today);
			
			// パラメータを反映
			
			int flaseNo = UnityEngine.Random.Range(0, 5);
			
			float[] param = new float[5];
			
			for(int i=0;i<param.Length;i++){
				if(i == flaseNo){
					param[i] = UnityEngine.Random.Range(0.95f, 1f);
				}else{
					param[i] = UnityEngine.Random.Range(0.5f, 0.95f);
				}
			}
			SaveData.saveMyJobParam(param);
			
			return true;
		}
		return false;
	}
}
