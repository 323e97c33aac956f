// The start: Unity would load the stage scene and run its frames; here the host does that part for stage 3-2
// and plays it as a user would. `dotnet run --project example` plays to the clear; with --miss it taps on a
// wrong missile and ends in the game-over window.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
	static int taps;

	public static int Main(string[] args)
	{
		bool miss = Array.IndexOf(args, "--miss") >= 0;
		Host.DataPath(Path.Combine(Path.GetTempPath(), "jcollection-example"));
		Host.Reset();
		Scenes.Register();
		TempData.stageSelectMode = TempData.SELECT_MODE_STAGE;
		TempData.storyNo = 3;
		TempData.stageNo = 2;
		TempData.currentStage = "stage3_2";
		Application.LoadLevel("stage3_2");

		UILabel text = GameObject.Find("UI Root/GameStoryTextPanel/TextLabel").GetComponent<UILabel>();
		Host.RunUntil(() => text.text == OpeningTypeList.getMessage(0));
		Console.WriteLine("briefing: " + text.text);
		Host.Tap();
		Host.RunUntil(() => text.text == OpeningTypeList.getMessage(1));
		Console.WriteLine("briefing: " + text.text);
		Host.Tap();
		Host.Run(1);
		Console.WriteLine("click Start");
		Host.Click(GameObject.Find("UI Root/Panel/GameStartWindow/Start Button"));
		GameObject countDown = GameObject.Find("UI Root/Panel/GameStartWindow/CountDown");
		for (int i = 0; i < 3; i++) { countDown.SendMessage("countdownSE"); Host.Run(60); }
		countDown.SendMessage("showStartLabel");
		Host.RunUntil(() => !GameController_3_2.Instance.isShowingStartWindow);
		Console.WriteLine("go!");

		GameObject clear = GameObject.Find("UI Root/Panel").transform.FindChild("GameClearWindow").gameObject;
		GameObject over = GameObject.Find("UI Root/Panel").transform.FindChild("GameOverWindow").gameObject;
		PlayMissiles(miss);

		if (over.activeSelf)
		{
			GameObject label = over.transform.FindChild("GameOverLabel").gameObject;
			label.SendMessage("startText");	// the window's animation event
			Console.WriteLine("game over window shown: " + (label.transform.FindChild("zannen").gameObject.activeSelf ? "zannen" : "timeup"));
			return 0;
		}
		Host.RunUntil(() => text.text == EndingTypeList.getMessage());
		StageInfo info = SaveData.loadStageInfo(3, 2);
		Console.WriteLine("clear, time left " + TimerController.Instance.resultTime.ToString("F1"));
		Console.WriteLine("ending: " + text.text);
		Console.WriteLine("grade " + info.grade + " / StageInfo: story " + info.storyNo + ", stage " + info.stageNo + ", plays " + info.playCount + ", clears " + info.clearCount + ", best time left " + info.clearTime.ToString("F1"));
		return Host.exceptions.Count == 0 ? 0 : 1;
	}

	/// <summary>Taps when the missile held up is the one asked for (or, to miss, another one), until a window shows.</summary>
	public static void PlayMissiles(bool miss)
	{
		Missile_3_2 want = GameObject.Find("World/3-2_missile_want").GetComponent<Missile_3_2>();
		Missile_3_2 touch = GameObject.Find("World/3-2_missile_touch").GetComponent<Missile_3_2>();
		GameObject clear = GameObject.Find("UI Root/Panel").transform.FindChild("GameClearWindow").gameObject;
		GameObject over = GameObject.Find("UI Root/Panel").transform.FindChild("GameOverWindow").gameObject;
		int tapped = 0;
		Host.RunUntil(() =>
		{
			if (clear.activeSelf || over.activeSelf) return true;
			int asked = want.getType(), held = touch.getType();
			if (held == 0) tapped = 0;
			else if (asked != 0 && held != tapped && (miss ? held != asked : held == asked))
			{
				tapped = held;
				Console.WriteLine("tap " + ++taps + ": missile " + held + " asked " + asked + ", time left " + TimerController.Instance.resultTime.ToString("F1"));
				Host.Tap();
			}
			return false;
		}, 60 * 90);
	}
}
