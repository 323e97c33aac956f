/*
 * Plain data holder for one stage's numbers, play and clear counts, clear time and grade.
 */
using UnityEngine;

	public class StageInfo 
	{
		public StageInfo()
	    {

	    }
		public int storyNo {get;set;}
		public int stageNo {get;set;}
		public int playCount {get;set;}
		public int clearCount {get;set;}
		public float clearTime {get;set;}
		public int grade {get;set;}

	}
