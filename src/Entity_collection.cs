using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// スマートフォンの図鑑一覧テーブル
/// </summary>
public class Entity_collection : ScriptableObject
{
	/// <summary>
	/// SmartPhoneCollectionTable
	/// </summary>
	[Serializable]
	public class Param
	{
		/// <summary>
		/// These fields are public in a Serializable class, so Unity saves each row in the asset.
		/// </summary>
		public	int	id;
		public	string	name;
		public	string	detail;
	}
	
	/// <summary>
	/// SmartPhoneCollectionTableの配列
	/// </summary>
	public List<Param> param = new List<Param> ();
}
