/*
 * Checks the settings screen, the sound-effect and music managers, what SaveData stores and how it
 * reloads, and the SceneEffect fades. It also provides static helpers that other menu tests call
 * to build nodes under "UI Root", click them and read what is shown or playing. The constructor
 * registers a settings scene and a one-sprite fade scene. Each test loads a scene, drives it with
 * clicks and frames, and reads back SaveData flags, active objects and playing clips.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>The settings screen, the sound effects and music, SaveData and SceneEffect; the helpers the menu tests share.</summary>
public class SoundAndSaveTests : GameTest
{
	public SoundAndSaveTests()
	{
		Host.Scene("settings", SettingsScene);
		// The fade scene is a single "Fade" object carrying both the sprite whose alpha is checked
		// and the SceneEffect that drives it.
		Host.Scene("fade", () => Scenes.Node(null, "Fade", typeof(UISprite), typeof(SceneEffect)));
	}

	/// <summary>
	/// Finds the scene's "UI Root" or creates one, so the helpers below work whether or not the
	/// scene builder made a root.
	/// </summary>
	static GameObject Root { get { return GameObject.Find("UI Root") ?? Scenes.Node(null, "UI Root"); } }
	internal static GameObject N(string path, params Type[] components) { return Scenes.Node(Root, path, components); }
	internal static T UI<T>(string path) where T : Component { return N(path).AddComponent<T>(); }
	internal static GameObject B(string path, EventDelegate.Callback onClick) { return Scenes.Button(Root, path, onClick); }
	internal static void Click(string path) { Host.Click(Obj("UI Root/" + path)); }
	/// <summary>Which of these objects (paths under UI Root, by spaces) are shown.</summary>
	internal static string Shown(string paths) { return string.Join(" ", paths.Split(' ').Where(p => Obj("UI Root/" + p)?.activeSelf == true)); }
	internal static string Sprites(string paths) { return string.Join(" ", paths.Split(' ').Select(p => Obj("UI Root/" + p).GetComponent<UISprite>().spriteName)); }
	/// <summary>
	/// Comma-joined names of the SE manager's child sources that are still playing, in child order.
	/// The same clip playing twice shows up as "se_btn,se_btn".
	/// </summary>
	internal static string SE() { return string.Join(",", SEManager.Instance.GetComponentsInChildren<AudioSource>().Where(a => a.isPlaying).Select(a => a.clip.name)); }
	/// <summary>
	/// Returns "" when the music source is stopped, so tests can compare music and sound effects as
	/// one string.
	/// </summary>
	internal static string Music() { AudioSource a = BGMManager.Instance.GetComponent<AudioSource>(); return a.isPlaying ? a.clip.name : ""; }
	/// <summary>
	/// Waits up to 25 frames for the named scene to become the loaded level.
	/// </summary>
	internal static bool Loaded(string name) { return Host.RunUntil(() => Application.loadedLevelName == name, 25); }
	/// <summary>Opens a screen, clicks these buttons, lets the fade end: the screen now shown.</summary>
	internal static string Go(string scene, params string[] clicks)
	{
		Application.LoadLevel(scene);
		Host.Run(1);
		foreach (string c in clicks) Click(c);
		// Twenty-five frames lets a fade finish and its scene load before the loaded level is
		// read.
		Host.Run(25);
		return Application.loadedLevelName;
	}

	static void SettingsScene()
	{
		Scenes.Common();
		Settings s = Scenes.Add<Settings>(null, "Settings");
		s.m_BGM_ON = B("BGM_ON", s.onClickBGMON);
		s.m_BGM_OFF = B("BGM_OFF", s.onClickBGMOFF);
		s.m_SE_ON = B("SE_ON", s.onClickSEON);
		s.m_SE_OFF = B("SE_OFF", s.onClickSEOFF);
		s.m_BGM_ON_ACTIVE = N("BGM_ON_ACTIVE");
		s.m_BGM_OFF_ACTIVE = N("BGM_OFF_ACTIVE");
		s.m_SE_ON_ACTIVE = N("SE_ON_ACTIVE");
		s.m_SE_OFF_ACTIVE = N("SE_OFF_ACTIVE");
		B("Top", s.gotoTop);
	}
	/// <summary>
	/// Shown returns the active marks in this order, e.g. "BGM_ON_ACTIVE SE_OFF_ACTIVE".
	/// </summary>
	const string Marks = "BGM_ON_ACTIVE BGM_OFF_ACTIVE SE_ON_ACTIVE SE_OFF_ACTIVE";

	[Fact]
	public void SettingsShowSaveAndApplyTheSoundFlags()
	{
		// Sound effects are saved as off before loading, so the screen's first state has to come
		// from saved flags: music on by default, effects off.
		SaveData.saveSEFlag(false);
		Application.LoadLevel("settings");
		Host.Run(1);
		Assert.Equal("BGM_ON_ACTIVE SE_OFF_ACTIVE", Shown(Marks));
		Assert.Equal("menuBGM", Music());

		Click("BGM_OFF");
		Assert.False(SaveData.loadBGMFlag());
		Assert.Equal("BGM_OFF_ACTIVE SE_OFF_ACTIVE", Shown(Marks));
		// Turning music off stops it, and the click itself plays no effect because effects are
		// off.
		Assert.Equal("", Music() + SE());
		// Clicking an OFF button that is already selected changes nothing.
		Click("BGM_OFF");
		Click("SE_OFF");
		Assert.Equal("BGM_OFF_ACTIVE SE_OFF_ACTIVE", Shown(Marks));
		Assert.False(SaveData.loadBGMFlag() || SaveData.loadSEFlag());

		Click("SE_ON");
		Assert.True(SaveData.loadSEFlag());
		Assert.Equal("BGM_OFF_ACTIVE SE_ON_ACTIVE", Shown(Marks));
		// Turning effects on plays the button sound for that very click.
		Assert.Equal("se_btn", SE());
		Click("BGM_ON");
		Assert.True(SaveData.loadBGMFlag());
		Assert.Equal("menuBGM", Music());
		// The second click's sound plays on a second source while the first is still playing.
		Assert.Equal("se_btn,se_btn", SE());

		// Forty frames lets both button sounds end before the next checks.
		Host.Run(40);
		Click("SE_OFF");
		Assert.False(SaveData.loadSEFlag());
		Assert.Equal("BGM_ON_ACTIVE SE_OFF_ACTIVE", Shown(Marks));
		// With effects off, even a click that changes nothing stays silent.
		Click("BGM_ON");
		Assert.Equal("", SE());
		Click("SE_ON");
		Host.Run(40);
		Click("Top");
		Assert.Equal("se_btn", SE());
		Assert.True(Loaded("top"));
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void SoundEffectsPlayOnlyWhileOnAndUpToMaxSE(bool collection)
	{
		Host.Scene("sound", () =>
		{
			Scenes.Common();
			Scenes.Add<SECollection>(null, "SECollection").SEList = Scenes.SE.Select(n => Scenes.Clip(n, 0.5f)).ToList();
		});
		SaveData.saveSEFlag(false);
		Application.LoadLevel("sound");
		// dynamic lets one body run the same calls on SECollection or SEManager, whichever the
		// case selects.
		dynamic se = collection ? SECollection.Instance : SEManager.Instance;
		AudioSource[] sources() { return ((Component)se).GetComponentsInChildren<AudioSource>(); }
		string playing() { return string.Join(",", sources().Select(a => a.isPlaying ? a.clip.name : "-")); }
		// While the saved effect flag is off, PlaySE creates no source at all.
		se.PlaySE("se_btn");
		Assert.Empty(sources());

		SaveData.saveSEFlag(true);
		// updateSound re-reads the saved flag. Before it runs, the manager keeps the flag it
		// already had.
		se.updateSound();
		se.PlaySE("se_unknown");
		Assert.Empty(sources());
		// With MaxSE at 2, a third clip is dropped while two are still playing.
		se.MaxSE = 2;
		foreach (string n in new[] { "se_go", "se_kira", "se_da" }) se.PlaySE(n);
		Assert.Equal("se_go,se_kira", playing());
		// SoundOff mutes the sources without stopping them. Raising MaxSE to 3 then lets a third
		// source start, also muted.
		se.SoundOff();
		se.MaxSE = 3;
		se.PlaySE("se_da");
		Assert.Equal("se_go,se_kira,se_da", playing());
		Assert.All(sources(), a => Assert.Equal(0f, a.volume));
		se.SoundOn();
		Assert.All(sources(), a => Assert.Equal(1f, a.volume));
		// StopSE stops all three sources. The next clip reuses the first one, so the count stays
		// at three.
		se.StopSE();
		Assert.Equal("-,-,-", playing());
		se.PlaySE("se_da");
		Assert.Equal("se_da,-,-", playing());
	}

	[Fact]
	public void MusicFollowsPlayAndStopAndTheFlagAndOutlivesSceneLoads()
	{
		Host.Scene("music", () => Object.Instantiate(Resources.Load("Sound/BGMManager")));
		BGMManager bgm = BGMManager.Instance;
		bgm.PlayBGM("menuBGM");
		Assert.Equal("menuBGM", Music());
		bgm.StopBGM();
		Assert.Equal("", Music());
		bgm.PlayBGM("menuBGM");
		Assert.Equal("menuBGM", Music());
		// Playing an empty clip name leaves nothing playing.
		bgm.PlayBGM("");
		Assert.Equal("", Music());

		// After a scene load the same BGMManager instance remains, and it is the only one in the
		// scene.
		Application.LoadLevel("music");
		Host.Run(1);
		Assert.True(bgm);
		Assert.Single(Object.FindObjectsOfType(typeof(BGMManager)));
		Assert.Same(bgm, BGMManager.Instance);
		// Once the music flag is off and re-read, asking for the clip already playing keeps it
		// going, while a different clip leaves the music stopped.
		bgm.PlayBGM("gameBGM");
		SaveData.saveBGMFlag(false);
		bgm.updateSound();
		bgm.PlayBGM("gameBGM");
		Assert.Equal("gameBGM", Music());
		bgm.PlayBGM("OPBGM");
		Assert.Equal("", Music());
	}

	[Fact]
	public void SaveDataDefaultsTheTwentyOneStagesAndARoundTripAfterRestart()
	{
		// Defaults on clean prefs: both sound flags on, no collection item, no diagnosis flags,
		// empty stage and mission records, and job number and date 0.
		Assert.True(SaveData.loadBGMFlag() && SaveData.loadSEFlag());
		Assert.False(SaveData.loadCollectionFromId(5) || SaveData.loadShindanFlag() || SaveData.loadShindanAttentionFlag());
		StageInfo s = SaveData.loadStageInfo(2, 3);
		Assert.Equal(new[] { 2, 3, 0, 0, 0 }, new[] { s.storyNo, s.stageNo, s.playCount, s.clearCount, s.grade });
		Assert.Equal(0f, s.clearTime);
		Assert.Equal(new[] { 0, 0 }, SaveData.loadMission(4));
		Assert.Equal(new[] { 0, 0 }, new[] { SaveData.loadMyJobNo(), SaveData.loadMyJobLastDate() });
		// Twenty-one stages in story-then-stage order: five each in stories 1 to 3 and six in
		// story 4.
		Assert.Equal("1-1 1-2 1-3 1-4 1-5 2-1 2-2 2-3 2-4 2-5 3-1 3-2 3-3 3-4 3-5 4-1 4-2 4-3 4-4 4-5 4-6",
			string.Join(" ", SaveData.loadAllStageInfo().Select(i => i.storyNo + "-" + i.stageNo)));

		SaveData.saveBGMFlag(false);
		SaveData.saveSEFlag(false);
		SaveData.saveStageInfo(new StageInfo { storyNo = 4, stageNo = 6, playCount = 3, clearCount = 2, clearTime = 12.5f, grade = 3 });
		SaveData.saveMission(4, 2, 5);
		SaveData.saveCollection(25, true);
		SaveData.saveShindanFlag(true);
		SaveData.saveShindanAttentionFlag(true);
		SaveData.saveMyJobNo(7);
		SaveData.saveMyJobLastDate(20240131);
		SaveData.saveMyJobParam(new[] { 1f, 2f, 3f, 4f, 5.5f });
		// RestartPrefs reloads the prefs, so every value below has to come back from storage.
		Host.RestartPrefs();
		Assert.False(SaveData.loadBGMFlag() || SaveData.loadSEFlag());
		// Index 20 is the last stage, 4-6, which the record above was saved to.
		s = SaveData.loadAllStageInfo()[20];
		Assert.Equal(new[] { 4, 6, 3, 2, 3 }, new[] { s.storyNo, s.stageNo, s.playCount, s.clearCount, s.grade });
		Assert.Equal(12.5f, s.clearTime);
		Assert.Equal(new[] { 2, 5 }, SaveData.loadMission(4));
		Assert.True(SaveData.loadCollectionFromId(25) && SaveData.loadShindanFlag() && SaveData.loadShindanAttentionFlag());
		Assert.Equal(new[] { 7, 20240131 }, new[] { SaveData.loadMyJobNo(), SaveData.loadMyJobLastDate() });
		Assert.Equal(new[] { 1f, 2f, 3f, 4f, 5.5f }, SaveData.loadMyJobParam());
	}

	/// <summary>
	/// Example: "next" in story 2 at count 0 moves to count 1 and stageArray[1] = 3, so stage2_3
	/// loads. Story 4 at count 4 reaches stageArray[5] = 6, which gives stage4_6. The other "next"
	/// cases expect the story ending instead.
	/// </summary>
	[Theory]
	[InlineData("replay", 3, 1, "stage3_2", true)]
	[InlineData("next", 2, 0, "stage2_3", false)]
	[InlineData("next", 4, 4, "stage4_6", false)]
	[InlineData("next", 1, 4, "game_story_ending", true)]
	[InlineData("next", 4, 5, "game_story_ending", true)]
	[InlineData("top", 1, 0, "top", true)]
	public void EndEffectLoadsTheSceneOnceTheFadeIsOver(string name, int story, int cnt, string loaded, bool retry)
	{
		Application.LoadLevel("fade");
		TempData.storyNo = story;
		TempData.stageCnt = cnt;
		TempData.currentStage = "stage3_2";
		TempData.stageArray = new[] { 2, 3, 1, 4, 5, 6 };
		// The retry flag starts true for every case but "replay", so the test can see replay set
		// it and a next-stage load clear it.
		TempData.retryFlag = name != "replay";
		SceneEffect.endEffect(name);
		Host.Run(10);
		// Ten frames into the fade the old scene is still loaded. The new one arrives only once
		// the fade ends.
		Assert.Equal("fade", Application.loadedLevelName);
		Assert.True(Loaded(loaded));
		Assert.Equal(retry, TempData.retryFlag);
		Assert.Equal(name == "next" ? cnt + 1 : cnt, TempData.stageCnt);
		// currentStage changes only when a stage scene loads. Otherwise it keeps "stage3_2".
		Assert.Equal(loaded.StartsWith("stage") ? loaded : "stage3_2", TempData.currentStage);
		if (name == "next" && !retry) Assert.Equal(TempData.stageArray[cnt + 1], TempData.stageNo);
	}

	[Fact]
	public void StartEffectFadesInThenCallsBack()
	{
		Application.LoadLevel("fade");
		UISprite black = Obj("Fade").GetComponent<UISprite>();
		int called = 0;
		// Two calls, the second with a null callback. The counter still ends at 1, so the null
		// call throws nothing and no callback runs twice.
		SceneEffect.startEffect(() => called++);
		SceneEffect.startEffect(null);
		// The screen starts black, is partly faded after 10 frames, and is clear at 20 frames,
		// when the callback runs.
		Assert.Equal(1f, black.alpha);
		Host.Run(10);
		Assert.Equal(0, called);
		Assert.InRange(black.alpha, 0.1f, 0.9f);
		Host.Run(10);
		Assert.Equal(1, called);
		Assert.Equal(0f, black.alpha);
	}
}
