/*
 * Asset holding a list of rows, each with an id, job name, detail text, link and image string.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Entity_ground : ScriptableObject
{
	[Serializable]
	public class Param
	{
		public	int	id;
		public  string jobName;
		public	string	detail;
		public  string	link;
		public  string	image;
	}
	
	public List<Param> param = new List<Param> ();
}
