/*
 * Loads small stub scenes for data and debug components and checks what each one produces: table
 * contents, camera moves, the levels its buttons load, the parameter file and its log, Easy Save's
 * registered types with a sprite round trip, and printed analytics lines. Each test registers a
 * scene builder with Host.Scene and then loads that scene, so the component starts inside it.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Scenes;

/// <summary>The data tables, the debug screens, the stage parameter file, Easy Save's types and the analytics.</summary>
public class ToolsTests : GameTest
{
	[Fact]
	public void ExcelManagerGivesTheItemTablesAndTheJobList()
	{
		Host.Scene("data", () => Add<ExcelManager>(null, "ExcelManager"));
		Application.LoadLevel("data");
		ExcelManager data = ExcelManager.Instance;
		Assert.Equal("りんご", data.getData1().param[0].string_data);
		Assert.Equal(new[] { 2.0, 4, 6 }, data.getData2().param[1].array);
		Assert.Equal(21, data.getJobList().param.Count);
	}

	[Fact]
	public void MainScreenDragsAndZoomsItsCameraAndGoesToTop()
	{
		Host.Scene("main", () => { Common(); GameObject.Find("Main Camera").AddComponent<Main>(); });
		Application.LoadLevel("main");
		Camera cam = Camera.main;
		Host.MoveMouse(new Vector3(100, 100));
		Host.MouseDown();
		Host.Run(1);
		// A drag of (64, -64) pixels moves the camera to (-1, 1), opposite to the drag.
		Host.MoveMouse(new Vector3(164, 36));
		Host.Run(1);
		Host.MouseUp();
		Host.MoveMouse(new Vector3(300, 300));
		Host.Scroll(1);
		Host.Run(1);
		Assert.Equal(new Vector3(-1, 1), cam.transform.position);
		Assert.Equal(3f, cam.orthographicSize);
		// Of these four buttons only Top adds an entry to the loaded levels.
		foreach (string b in new[] { "Next", "Additive", "Unload", "Top" })
		{
			Host.ClickGUI(b);
			Host.Run(20);
		}
		Application.LoadLevel("main");
		Host.PressKey(KeyCode.Escape);
		Host.Run(20);
		// The first entry is the explicit load, and the last is the Escape key.
		Assert.Equal(new[] { "main", "top", "main", "top" }, Host.loadedLevels);
	}

	[Fact]
	public void DebugScreensGoWhereTheirButtonsSay()
	{
		Host.Scene("main2", () => Add<Main2>(null, "Main2"));
		Host.Scene("stage", () => Add<GameStage>(null, "GameStage"));
		Host.Scene("myjobtest", () => Add<MyJobTest>(null, "MyJobTest").card = Node(null, "Card", typeof(UITexture)));
		Application.LoadLevel("main2");
		Host.ClickGUI("Back");
		Host.Run(20);
		Host.ClickGUI("Top");
		Host.Run(20);
		Application.LoadLevel("stage");
		Host.ClickGUI("Clear");
		Host.Run(1);
		// Back adds no entry, Top loads top, and the stage's Clear button loads game_story_ending.
		Assert.Equal(new[] { "main2", "top", "stage", "game_story_ending" }, Host.loadedLevels);

		SaveData.saveStageInfo(new StageInfo { storyNo = 2, stageNo = 3, clearCount = 1, grade = 1 });
		Application.LoadLevel("myjobtest");
		Host.Run(1);
		// With story 2, stage 3 saved as cleared, the screen stores job 8.
		Assert.Equal(8, SaveData.loadMyJobNo());
		TypeList types = new GameObject("TypeList").AddComponent<TypeList>();
		Assert.Equal("test", types.getText(0));
		Assert.Equal("!!!!!", types.getText(7));
		Assert.Equal(8, Enumerable.Range(0, 8).Select(types.getText).Distinct().Count());
	}

	[Fact]
	public void StageParameterFileSavesLoadsAndLogs()
	{
		Host.Scene("status", () => Add<StatusManager>(null, "StatusManager"));
		Application.LoadLevel("status");
		StatusManager status = StatusManager.Instance;
		string file = Application.persistentDataPath + "/Test.xml";
		// Deleting the file first means the Exists check proves that Save wrote it.
		File.Delete(file);
		status.param.t1 = new Vector3(4, 5);
		status.param.t3 = new Vector3(1, 2, 3);
		Assert.Equal(new Vector3(1, 2, 3), status.loadParam(3));
		Host.ClickGUI("Save");
		Host.Run(1);
		Assert.True(File.Exists(file));
		// The param is reset so that only Load can restore t3.
		status.param = default;
		Host.ClickGUI("Load");
		Host.Run(1);
		Assert.Equal(new Vector3(1, 2, 3), status.param.t3);
		Assert.Equal(new Vector3(1, 2, 3), status.loadParam(3));
		// Index 22 returns t1's value.
		Assert.Equal(new Vector3(4, 5), status.loadParam(22));
		Host.ClickGUI("Debug");
		Host.Run(1);
		string log = File.ReadAllText(Application.persistentDataPath + "/Player.log");
		Assert.Contains("t1:(4.0, 5.0, 0.0)\nt2:(0.0, 0.0, 0.0)\nt3:(1.0, 2.0, 3.0)\n", log);
		// The Debug button logs every slot from t1 to t21, including unset ones as zero.
		Assert.Contains("\nt21:(0.0, 0.0, 0.0)", log);
	}

	[Fact]
	public void EasySaveRegistersItsTypesAndRoundTripsASprite()
	{
		new GameObject("ES2").AddComponent<ES2Init>();
		Assert.Equal(32, ES2TypeManager.types.Count);
		var texture = new Texture2D(4, 2);
		texture.SetPixels32(Enumerable.Range(0, 8).Select(i => new Color32((byte)i, 9, 9, 255)).ToArray());
		// A 4×2 texture with eight distinct pixels, an off-centre pivot and 2 pixels per unit, so
		// a round trip must carry pixels, rect and bounds.
		Sprite sprite = Sprite.Create(texture, new Rect(0, 0, 4, 2), new Vector2(0.25f, 0.5f), 2);
		var stream = new MemoryStream();
		new ES2Writer(stream).Write(sprite);
		stream.Position = 0;
		Sprite read = new ES2Reader(stream).Read<Sprite>();
		Assert.Equal(texture.GetPixels32(), read.texture.GetPixels32());
		Assert.Equal(sprite.rect, read.rect);
		Assert.Equal(sprite.bounds, read.bounds);
	}

	[Fact]
	public void AnalyticsSendsOnlyWhileOnAndEndsTheSessionOnQuit()
	{
		Host.Scene("myjob", MyJobTests.Screen);
		string printed = Output(() =>
		{
			Application.LoadLevel("myjob");
			GoogleAnalyticsController ga = GoogleAnalyticsController.Instance;
			// While the controller is off, a session start prints nothing.
			ga.sessionStarts();
			ga.isOn = true;
			ga.sessionStarts();
			// One frame lets the myjob screen send its app view.
			Host.Run(1);
			ga.TrackEvent("stage", "clear", "tap", 3);
			Host.Quit();
			// Once the controller is off, the view, the event and the second quit print nothing,
			// so exactly four lines remain.
			ga.isOn = false;
			ga.TrackView("off");
			ga.TrackEvent("stage", "clear", "tap", 3);
			Host.Quit();
		});
		Assert.Equal(new[] { "analytics session start", "analytics appview 15_shindan", "analytics event stage clear tap 3", "analytics session end" }, printed.Trim().Split('\n'));
	}
}
