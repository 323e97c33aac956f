/*
 * Asset holding a list of rows, each an id with a name, a message string and a tw string.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// シェア用メッセージテーブル
/// </summary>
public class Entity_share : ScriptableObject
{
	[Serializable]
	public class Param
	{
		public	int	id;
		public	string	name;
		public	string	msg;
		public	string	tw;
	}
	
	public List<Param> param = new List<Param> ();
}
