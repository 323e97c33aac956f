/*
 * A scene-set callback: Execute sends methodName as a Unity message to target and skips a null or
 * destroyed target. The static overload runs a list in index order.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// シーン上で設定するコールバック（対象スクリプトとメソッド名）
/// </summary>
[System.Serializable]
public class MyDelegate {
	public MonoBehaviour target;
	public string methodName;

	public void Execute(){
		if(target){
			target.SendMessage(methodName);
		}
	}

	public static void Execute(List<MyDelegate> list){
		for(int i = 0; i < list.Count; i++){
			list[i].Execute();
		}
	}
}
