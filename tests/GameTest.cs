using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// one host, one scene: tests run one after another
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a reset host, the example's prefabs and scenes, and the game's first TempData.</summary>
public abstract class GameTest : IDisposable
{
	protected GameTest()
	{
		Host.DataPath(Path.Combine(Path.GetTempPath(), "jcollection-tests-" + Environment.ProcessId));
		Host.Reset();
		Scenes.Register();
		// TempData is static and outlives a test, so every field the game reads is set back here.
		TempData.stageSelectMode = TempData.SELECT_MODE_STORY;
		TempData.retryFlag = false;
		TempData.startStageNo = TempData.storyNo = TempData.stageNo = 1;
		TempData.stageCnt = TempData.getCollectionNo = TempData.tapCount = 0;
		TempData.currentStage = "stage1_1";
		TempData.stageArray = new[] { 1, 2, 3, 4, 5, 6 };
		TempData.lastScene = string.Empty;
	}

	// scripts' exceptions are logged by the host, as Unity does: none is expected
	public void Dispose() { Assert.Empty(Host.exceptions); }

	/// <summary>An object by its path from a root, inactive ones too.</summary>
	protected static GameObject Obj(string path)
	{
		string[] parts = path.Split(new[] { '/' }, 2);
		GameObject root = GameObject.Find(parts[0]);
		// Only the root must be active: GameObject.Find skips inactive objects, Transform.Find
		// does not. A missing root with a path throws NullReferenceException.
		return parts.Length == 1 ? root : root.transform.Find(parts[1])?.gameObject;
	}

	protected static string Output(Action run)
	{
		TextWriter was = Console.Out;
		var text = new StringWriter();
		Console.SetOut(text);
		// Console.Out is put back even when run throws.
		try { run(); } finally { Console.SetOut(was); }
		return text.ToString();
	}

	protected static void Trigger(GameObject receiver, GameObject other) { receiver.SendMessage("OnTriggerEnter2D", Collider(other)); }
	protected static Collider2D Collider(GameObject o) { return o.GetComponent<Collider2D>() ?? o.AddComponent<BoxCollider2D>(); }

	protected static void LoadStage(int story, int stage, int mode = TempData.SELECT_MODE_STAGE)
	{
		TempData.stageSelectMode = mode;
		TempData.storyNo = story;
		TempData.stageNo = stage;
		TempData.currentStage = "stage" + story + "_" + stage;
		Application.LoadLevel(TempData.currentStage);
	}

	/// <summary>A stage from its briefing to play: two taps on the text, Start, the countdown's animation events.</summary>
	protected static void StartStage(Func<bool> started)
	{
		UILabel text = Obj("UI Root/GameStoryTextPanel/TextLabel").GetComponent<UILabel>();
		Assert.True(Host.RunUntil(() => text.text == OpeningTypeList.getMessage(0)));
		// The first tap types the second briefing and shows the guest; the second shows the Start
		// button.
		Host.Tap();
		Host.Tap();
		Host.Click(Obj("UI Root/Panel/GameStartWindow/Start Button"));
		CountDown();
		Assert.True(Host.RunUntil(started));
	}

	protected static void CountDown()
	{
		GameObject countDown = Obj("UI Root/Panel/GameStartWindow/CountDown");
		Assert.True(countDown.activeSelf);
		countDown.SendMessage("countdownSE");
		countDown.SendMessage("showStartLabel");
	}

	protected static GameObject ClearWindow { get { return Obj("UI Root/Panel/GameClearWindow"); } }
	protected static GameObject OverWindow { get { return Obj("UI Root/Panel/GameOverWindow"); } }

	/// <summary>Runs until the clear (or game-over) window is up and the ending text (or label) is settled.</summary>
	protected static void AssertClear(int frames = 3600)
	{
		// Waiting for either window lets a wrong ending fail at once rather than after all the
		// frames.
		Assert.True(Host.RunUntil(() => ClearWindow.activeSelf || OverWindow.activeSelf, frames));
		Assert.True(ClearWindow.activeSelf, "the clear window is shown");
		Assert.False(OverWindow.activeSelf);
	}

	protected static void AssertGameOver(int frames = 3600)
	{
		Assert.True(Host.RunUntil(() => ClearWindow.activeSelf || OverWindow.activeSelf, frames));
		Assert.True(OverWindow.activeSelf, "the game-over window is shown");
		Assert.False(ClearWindow.activeSelf);
	}
}
