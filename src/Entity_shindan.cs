/*
 * Asset holding a list of named rows, each carrying three unit and id pairs as plain integers.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Entity_shindan : ScriptableObject
{
	[Serializable]
	public class Param
	{
		public	int	id;
		public	string	name;
		public	int	job1_unit;
		public	int	job1_id;
		public	int	job2_unit;
		public	int	job2_id;
		public	int	job3_unit;
		public	int	job3_id;
	}
	
	public List<Param> param = new List<Param> ();
}
