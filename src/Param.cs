/*
 * Holds one serializable row of 21 slots, each a private stage string kept for Unity serialization
 * and a public Vector3, and gives numbered access to the vectors. get reads only the vectors,
 * mapping a 1-based number to the matching tN field through a switch.
 */
using System;
using UnityEngine;

//DYNAMIC STRUCTURE- contains Param
[Serializable]
public struct Param
{
	//FIELDS
	[SerializeField] private string stage1;
	/// <summary>
	/// Each tN pairs with the stageN above it; Param is a struct, so it is copied on assignment and
	/// edits to a copy's vectors do not reach the original.
	/// </summary>
	public Vector3 t1;
	[SerializeField] private string stage2;
	public Vector3 t2;
	[SerializeField] private string stage3;
	public Vector3 t3;
	[SerializeField] private string stage4;
	public Vector3 t4;
	[SerializeField] private string stage5;
	public Vector3 t5;
	[SerializeField] private string stage6;
	public Vector3 t6;
	[SerializeField] private string stage7;
	public Vector3 t7;
	[SerializeField] private string stage8;
	public Vector3 t8;
	[SerializeField] private string stage9;
	public Vector3 t9;
	[SerializeField] private string stage10;
	public Vector3 t10;
	[SerializeField] private string stage11;
	public Vector3 t11;
	[SerializeField] private string stage12;
	public Vector3 t12;
	[SerializeField] private string stage13;
	public Vector3 t13;
	[SerializeField] private string stage14;
	public Vector3 t14;
	[SerializeField] private string stage15;
	public Vector3 t15;
	[SerializeField] private string stage16;
	public Vector3 t16;
	[SerializeField] private string stage17;
	public Vector3 t17;
	[SerializeField] private string stage18;
	public Vector3 t18;
	[SerializeField] private string stage19;
	public Vector3 t19;
	[SerializeField] private string stage20;
	public Vector3 t20;
	[SerializeField] private string stage21;
	public Vector3 t21;


	/// <summary>
	/// Numbers are 1-based: get(1) returns t1 and get(21) returns t21.
	/// </summary>
	public Vector3 get(int no){
		Vector3 res;
		switch (no){
		case 1:
			res = t1;
			break;
		case 2:
			res = t2;
			break;
		case 3:
			res = t3;
			break;
		case 4:
			res = t4;
			break;
		case 5:
			res = t5;
			break;
		case 6:
			res = t6;
			break;
		case 7:
			res = t7;
			break;
		case 8:
			res = t8;
			break;
		case 9:
			res = t9;
			break;
		case 10:
			res = t10;
			break;
		case 11:
			res = t11;
			break;
		case 12:
			res = t12;
			break;
		case 13:
			res = t13;
			break;
		case 14:
			res = t14;
			break;
		case 15:
			res = t15;
			break;
		case 16:
			res = t16;
			break;
		case 17:
			res = t17;
			break;
		case 18:
			res = t18;
			break;
		case 19:
			res = t19;
			break;
		case 20:
			res = t20;
			break;
		case 21:
			res = t21;
			break;
		// Any other number, including 0, negatives and 22 or more, falls back to t1 instead of
		// failing, so an out-of-range stage quietly reuses the first vector.
		default:
			res = t1;
			break;
		}
		return res;
	}
}
