/*
 * Finds the link of the current stage's job in the job_list resource. It returns an empty string
 * when no row has the id.
 */
using UnityEngine;

/// <summary>
/// 現在のステージの職業のリンク先
/// </summary>
public static class LinkList {

	public static string getLink(){
		// Allows five ids per story: story 2, stage 3 gives (2-1)*5+3 = 8.
		int no = (TempData.storyNo - 1) * 5 + TempData.stageNo;
		Entity_ground jobList = Resources.Load<Entity_ground>("Data/job_list");
		for(int i = 0; i < jobList.param.Count; i++){
			if(jobList.param[i].id == no){
				return jobList.param[i].link;
			}
		}
		return string.Empty;
	}
}
