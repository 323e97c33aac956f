/*
 * Asset holding a table of rows whose ID and numeric columns are all doubles, alongside a string,
 * a bool, a second text column and a double array.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// アイテム基本テーブル
/// </summary>
public class Entity_item1 : ScriptableObject
{
	[Serializable]
	public class Param
	{
		public	double	ID;
		public	string	string_data;
		public	double	int_data;
		public	double	double_data;
		public	bool	bool_data;
		public	double	math_1;
		public	string	math_2;
		public	double[]	array;
	}
	
	public List<Param> param = new List<Param> ();
}
