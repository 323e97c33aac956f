/*
 * Checks the six menu screens from end to end. The constructor registers a builder for each scene
 * name with Host.Scene, and the tests load those names with Application.LoadLevel. Each builder
 * calls Scenes.Common and adds the screen's script, wiring its fields and buttons to named child
 * objects. Each test advances Host frames, clicks buttons by path or sends the animation events an
 * Animator would. It then checks which objects are shown, which sprite names are set, which levels
 * were loaded and what SaveData holds. Helpers such as Shown, Sprites, Click and Loaded come in
 * through the static import of SoundAndSaveTests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static SoundAndSaveTests;

/// <summary>The menu screens: opening, title, mission select, mission opening, stage select and mission ending.</summary>
public class MenuTests : GameTest
{
	public MenuTests()
	{
		Host.Scene("opening", OpeningScene);
		Host.Scene("top", TopScene);
		Host.Scene("game_select_story", SelectStoryScene);
		Host.Scene("game_story_opening", StoryOpeningScene);
		Host.Scene("game_select_stage", SelectStageScene);
		Host.Scene("game_story_ending", EndingScene);
	}

	static void OpeningScene()
	{
		Scenes.Common();
		Opening op = Scenes.Add<Opening>(null, "Opening");
		op.opList = new List<GameObject>();
		foreach (Type t in new[] { typeof(Opening01), typeof(Opening02), typeof(Opening03), typeof(Opening04) })
		{
			// Page names come from the list's count before each add, so the pages are Op1 to Op4
			// in list order, the names the opening test looks up. Going through dynamic lets one
			// loop set m_op on four unrelated page types.
			GameObject page = N("Op" + (op.opList.Count + 1), typeof(Animator), t);
			((dynamic)page.GetComponent(t)).m_op = op;
			op.opList.Add(page);
		}
	}

	static void TopScene()
	{
		Scenes.Common();
		N("Title", typeof(Animator), typeof(TopAnim));
		CreateChara c = Scenes.Add<CreateChara>(null, "CreateChara");
		c.layer = N("Layer");
		// Built inside Host.Asset, where GameObject's constructor marks the objects as assets and
		// leaves them out of Host.objects. CreateChara's copies of them are the Player(Clone) and
		// Enemy(Clone) objects the title test counts.
		c.player = Host.Asset(() => Scenes.Node(null, "Player", typeof(Animator)));
		c.enemy = Host.Asset(() => Scenes.Node(null, "Enemy", typeof(Animator)));
		// These delays go with the title test's counts after 15 frames: 15 / 3 matches its 5
		// players and 15 / 5 its 3 enemies.
		c.countPlayerDelay = 3;
		c.countEnemyDelay = 5;
		// The test only checks that each copy got one controller from its own list, not which one.
		c.playerAnimList = new[] { new RuntimeAnimatorController(), new RuntimeAnimatorController() };
		c.enemyAnimList = new[] { new RuntimeAnimatorController() };
	}

	static void SelectStoryScene()
	{
		Scenes.Common();
		GameSelectStory g = Scenes.Add<GameSelectStory>(null, "GameSelectStory");
		g.m_btniPhone = N("iPhone");
		g.m_btnAndroid = N("Android");
		g.m_loadDialog = N("Dialog");
		B("Mission1", g.onClickMission1btn);
		B("Mission2", g.onClickMission2btn);
		B("Dialog/Yes", g.OnClickYesBtn);
		B("Dialog/No", g.OnClickNoBtn);
		B("Dialog/Close", g.OnClickLoadDialogCloseBtn);
		B("Stage", g.gotoSelectStage);
		B("Top", g.gotoTop);
	}

	static void StoryOpeningScene()
	{
		Scenes.Common();
		GameStoryOpening g = Scenes.Add<GameStoryOpening>(null, "GameStoryOpening");
		g.m_missionNo = UI<UISprite>("No");
		g.m_missionTitle = UI<UISprite>("Title");
		g.m_unit1Base = UI<UISprite>("Unit1");
		g.m_unit2Base = UI<UISprite>("Unit2");
		g.m_unit3Base = UI<UISprite>("Unit3");
		g.m_unit1Job = UI<UISprite>("Unit1/Job");
		g.m_unit2Job = UI<UISprite>("Unit2/Job");
		g.m_unit3Job = UI<UISprite>("Unit3/Job");
		// The briefing label carries the typeWriterInGame tag and a TextTypeWriterInStoryOp, whose
		// gradual reveal the opening test waits out.
		N("Text", typeof(UILabel), typeof(TextTypeWriterInStoryOp)).tag = "typeWriterInGame";
		// Confirm and Confirm4 get the same build. Story 2 in the opening test reads five rows of
		// Confirm, and story 4 reads six rows of Confirm4.
		foreach (string p in new[] { "Confirm", "Confirm4" })
		{
			GameObject panel = N(p, typeof(UIPanel), typeof(TweenScale));
			// Each panel gets rows Stage1 to Stage6, each with a Unit and a Name sprite, so the
			// longest story's order always has a row to fill.
			for (int i = 1; i <= 6; i++) foreach (string s in new[] { "Unit", "Name" }) Scenes.Node(panel, "Stage" + i + "/" + s, typeof(UISprite));
			B(p + "/Close", g.closeConfirmPanel);
			B(p + "/Start", g.gotoStage);
		}
		g.m_ConfirmPanel = N("Confirm");
		g.m_ConfirmPanel4 = N("Confirm4");
		g.m_ConfirmPanelBlack = N("Black", typeof(UISprite), typeof(TweenAlpha));
		B("Stage1", g.onClickStage1Btn);
		B("Stage2", g.onClickStage2Btn);
		B("Stage3", g.onClickStage3Btn);
		B("Back", g.gotoBack);
	}

	static void SelectStageScene()
	{
		Scenes.Common();
		GameSelectStage g = Scenes.Add<GameSelectStage>(null, "GameSelectStage");
		// Item1 to Item21 fill this array in order. The stage select test shows Item6 opening
		// stage2_1, so items follow story and stage order.
		g.m_itemList = new GameObject[21];
		for (int i = 1; i <= 21; i++)
		{
			SelectStageItem it = UI<SelectStageItem>("Item" + i);
			// Every item starts with a Btn. The stage select test then expects one only on cleared
			// items.
			B("Item" + i, it.onClickItem).AddComponent<Btn>();
			it.m_Unit = UI<UISprite>("Item" + i + "/Unit");
			it.m_Job = UI<UITexture>("Item" + i + "/Job");
			it.m_Image = UI<UITexture>("Item" + i + "/Image");
			// ToArray runs the Select inside the current iteration, so each star path uses this
			// item's i.
			it.m_starObj = new[] { 1, 2, 3 }.Select(s => N("Item" + i + "/Star" + s)).ToArray();
			it.m_Main = g.gameObject;
			g.m_itemList[i - 1] = it.gameObject;
		}
		g.m_nextBtn = B("Next", g.nextMission);
		g.m_prevBtn = B("Prev", g.prevMission);
		g.m_PageNo = UI<UISprite>("PageNo");
		g.m_MissionTitle = UI<UISprite>("MissionTitle");
		g.m1 = N("M1");
		g.m2 = N("M2");
		g.m3 = N("M3");
		g.m4 = N("M4");
	}

	static void EndingScene()
	{
		Scenes.Common();
		GameStoryEnding e = Scenes.Add<GameStoryEnding>(null, "GameStoryEnding");
		e.m_missionNo = UI<UISprite>("No");
		e.m_title = UI<UISprite>("Title");
		GameStoryEndingAnim a = UI<GameStoryEndingAnim>("Anim");
		// Added so the ending test can see the Animator gone once onEnd has been sent.
		a.gameObject.AddComponent<Animator>();
		a.m = e;
		a.m_chara = UI<UISprite>("Anim/Chara");
		B("Top", e.gotoTop);
	}

	[Fact]
	public void OpeningShowsItsPagesInTurnThenGoesToTop()
	{
		// The assertions below expect back just the names among these four that are active at that
		// moment.
		const string pages = "Op1 Op2 Op3 Op4";
		Application.LoadLevel("opening");
		// After one frame no page is up yet and the opening music plays. The first page must then
		// appear within 25 more frames.
		Host.Run(1);
		Assert.Equal("", Shown(pages));
		Assert.Equal("OPBGM", Music());
		Assert.True(Host.RunUntil(() => Shown(pages) == "Op1", 25));
		for (int i = 1; i <= 4; i++)
		{
			Assert.Equal("Op" + i, Shown(pages));
			Animator anim = Obj("UI Root/Op" + i).GetComponent<Animator>();
			// Sent in place of the Animator's end-of-clip event. Each page's animator should stop
			// at speed 0 and hand over to the next page.
			anim.SendMessage("onEndAnimation");
			Assert.Equal(0f, anim.speed);
		}
		// After the fourth page ends, the level name still reads opening while Loaded("top") is
		// already true.
		Assert.Equal("opening", Application.loadedLevelName);
		Assert.True(Loaded("top"));
	}

	[Fact]
	public void TitleAnimationPlaysItsSoundsAndSendsOutCharacters()
	{
		Application.LoadLevel("top");
		GameObject title = Obj("UI Root/Title");
		// Animation events se01 to se03 are sent one after another, and each should play its own
		// title sound in that order.
		foreach (string e in new[] { "se01", "se02", "se03" }) title.SendMessage(e);
		Assert.Equal("se_title01,se_title02,se_title03", SE());
		title.SendMessage("onEndAnimation");
		Assert.Equal(0f, title.GetComponent<Animator>().speed);

		CreateChara c = Obj("CreateChara").GetComponent<CreateChara>();
		// Fifteen frames should give 8 copies under the layer: 5 players at x 5 and 3 enemies at x
		// -5, each using a controller from its own list.
		Host.Run(15);
		Animator[] made = c.layer.GetComponentsInChildren<Animator>();
		Assert.Equal(8, made.Length);
		Assert.Equal(5, made.Count(a => a.name == "Player(Clone)" && a.transform.localPosition.x == 5 && c.playerAnimList.Contains(a.runtimeAnimatorController)));
		Assert.Equal(3, made.Count(a => a.name == "Enemy(Clone)" && a.transform.localPosition.x == -5 && c.enemyAnimList.Contains(a.runtimeAnimatorController)));
	}

	[Fact]
	public void MissionSelectStartsAMissionOrResumesTheSavedOne()
	{
		Assert.Equal("game_story_opening", Go("game_select_story", "Mission1"));
		Assert.Equal(1, TempData.storyNo);
		// With mission 2 saved as (2, 2, 1), Mission2 stays on this screen and opens the resume
		// dialog instead of leaving. Close hides the dialog, and No goes to the briefing.
		SaveData.saveMission(2, 2, 1);
		Assert.Equal("game_select_story", Go("game_select_story", "Mission2"));
		Assert.True(Obj("UI Root/Dialog").activeSelf);
		Click("Dialog/Close");
		Assert.False(Obj("UI Root/Dialog").activeSelf);
		Click("Mission2");
		Click("Dialog/No");
		Assert.True(Loaded("game_story_opening"));
		Assert.Equal(2, TempData.storyNo);

		// Set before answering Yes, so the test can see resuming clear it. Resuming then loads
		// stage2_3 with startStageNo 2, stageNo 3 and stageCnt 1.
		TempData.retryFlag = true;
		Assert.Equal("stage2_3", Go("game_select_story", "Mission2", "Dialog/Yes"));
		Assert.Equal(new[] { 2, 3, 1 }, new[] { TempData.startStageNo, TempData.stageNo, TempData.stageCnt });
		Assert.False(TempData.retryFlag);
		// With the saved third value at 5 instead of 1, Mission2 goes straight to the briefing
		// again without the dialog.
		SaveData.saveMission(2, 2, 5);
		Assert.Equal("game_story_opening", Go("game_select_story", "Mission2"));
		Assert.Equal("game_select_stage", Go("game_select_story", "Stage"));
		Assert.Equal("top", Go("game_select_story", "Top"));
	}

	/// <summary>
	/// Each row gives the story, its confirm panel, and the unit and name numbers expected on that
	/// panel's rows in order.
	/// </summary>
	[Theory]
	[InlineData(2, "Confirm", "2 3 1 3 1", "08 06 07 09 10")]
	[InlineData(4, "Confirm4", "3 1 2 1 2 3", "18 16 17 19 20 21")]
	public void MissionOpeningTypesTheBriefingAndConfirmsTheStageOrder(int story, string panel, string units, string names)
	{
		TempData.storyNo = story;
		SaveData.saveMission(story, 2, 1);
		Application.LoadLevel("game_story_opening");
		Host.Run(1);
		string[] u = units.Split(' '), n = names.Split(' ');
		// Unit1 shows the second entry of each list: for story 2, u[1] is 3 and n[1] is 06.
		Assert.Equal($"mission_opening_m{story} mission_opening_t{story} mission_opening_unit{u[1]} mission_opening_name_{n[1]}", Sprites("No Title Unit1 Unit1/Job"));
		UILabel text = Obj("UI Root/Text").GetComponent<UILabel>();
		Assert.Equal("", text.text);
		Assert.True(Host.RunUntil(() => text.text == OpeningTypeList.getStoryMessage(story), 120));

		// Builds one path per entry in u, Stage1 up to Stage5 for story 2 or Stage6 for story 4,
		// so unused rows are never read.
		string rows(string part) { return Sprites(string.Join(" ", u.Select((_, i) => panel + "/Stage" + (i + 1) + "/" + part))); }
		Click("Stage3");
		Click("Stage1");
		Assert.True(Obj("UI Root/" + panel).activeSelf);
		Assert.Equal(string.Join(" ", u.Select(x => "mission_opening_unit" + x)), rows("Unit"));
		Assert.Equal(string.Join(" ", n.Select(x => "mission_opening_name_" + x)), rows("Name"));
		Click(panel + "/Close");
		// Closing is checked by the panel's alpha reaching 0 within 25 frames, not by the panel
		// going inactive.
		Assert.True(Host.RunUntil(() => Obj("UI Root/" + panel).GetComponent<UIPanel>().alpha == 0, 25));
		Click("Stage2");
		// Opening the panel again with Stage2 brings its alpha back to 1 at once.
		Assert.Equal(1f, Obj("UI Root/" + panel).GetComponent<UIPanel>().alpha);
		Click(panel + "/Start");
		Assert.True(Loaded("stage" + story + "_2"));
		// Start loads the chosen stage, and the saved mission for the story then reads back as 0,
		// 0.
		Assert.Equal(new[] { 0, 0 }, SaveData.loadMission(story));
		Assert.Equal("game_select_story", Go("game_story_opening", "Back"));
	}

	[Fact]
	public void StageSelectShowsRecordsTurnsPagesAndPlaysAClearedStage()
	{
		// Story 1 stage 1 is cleared with grade 2 and story 2 stage 1 with grade 3. Story 4 stage
		// 6 has only been played, with grade 3.
		SaveData.saveStageInfo(new StageInfo { storyNo = 1, stageNo = 1, clearCount = 1, grade = 2 });
		SaveData.saveStageInfo(new StageInfo { storyNo = 2, stageNo = 1, clearCount = 3, grade = 3 });
		SaveData.saveStageInfo(new StageInfo { storyNo = 4, stageNo = 6, playCount = 2, grade = 3 });
		// GameTest starts in story mode, so the mode check after loading shows that this screen
		// switches to stage mode.
		TempData.storyNo = 0;
		Application.LoadLevel("game_select_stage");
		Host.Run(1);
		Assert.Equal(TempData.SELECT_MODE_STAGE, TempData.stageSelectMode);
		// Lists all 63 star paths: i = 4 gives Item2/Star1, since (4 - 1) / 3 + 1 = 2 and (4 - 1)
		// % 3 + 1 = 1. Only the cleared records show stars: 2 on Item1 and 3 on Item6, with none
		// on Item21.
		Assert.Equal("Item1/Star1 Item1/Star2 Item6/Star1 Item6/Star2 Item6/Star3",
			Shown(string.Join(" ", Enumerable.Range(1, 63).Select(i => "Item" + ((i - 1) / 3 + 1) + "/Star" + ((i - 1) % 3 + 1)))));
		// Item2 has no record and Item21 was never cleared, so both show
		// select_stage_panel_unit_no.
		Assert.Equal("select_stage_panel_unit1 select_stage_panel_unit_no select_stage_panel_unit3 select_stage_panel_unit_no",
			Sprites("Item1/Unit Item2/Unit Item6/Unit Item21/Unit"));
		GameObject cleared = Obj("UI Root/Item1"), locked = Obj("UI Root/Item21");
		Assert.Null(locked.GetComponent<SelectStageItem>().m_Image.mainTexture);
		Assert.Null(locked.GetComponent<SelectStageItem>().m_Job.mainTexture);
		// The Btn added by the builder is gone from the locked item, which also lacks the event
		// trigger and click sound that the cleared item has.
		foreach (Type t in new[] { typeof(Btn), typeof(UIEventTrigger), typeof(CustomUIPlaySound) })
		{
			Assert.NotNull(cleared.GetComponent(t));
			Assert.Null(locked.GetComponent(t));
		}

		const string page = "Prev Next M1 M2 M3 M4";
		// Prev is hidden on page 1 and Next on page 4. Exactly one of M1 to M4 shows, with the
		// title and page number sprites for that page.
		Assert.Equal("Next M1", Shown(page));
		Assert.Equal("select_stage_m_title1 pageNo1", Sprites("MissionTitle PageNo"));
		for (int m = 2; m <= 4; m++)
		{
			Click("Next");
			Assert.Equal((m < 4 ? "Prev Next M" : "Prev M") + m, Shown(page));
			Assert.Equal($"select_stage_m_title{m} pageNo{m}", Sprites("MissionTitle PageNo"));
		}
		for (int m = 3; m >= 1; m--)
		{
			Click("Prev");
			Assert.Equal((m > 1 ? "Prev Next M" : "Next M") + m, Shown(page));
		}

		// Clicking Item2 or the locked Item21 stays on this screen, while Item6 opens story 2
		// stage 1 in stage mode.
		Assert.Equal("game_select_stage", Go("game_select_stage", "Item2", "Item21"));
		Assert.Equal("stage2_1", Go("game_select_stage", "Item6"));
		Assert.Equal(new[] { TempData.SELECT_MODE_STAGE, 2, 1 }, new[] { TempData.stageSelectMode, TempData.storyNo, TempData.stageNo });
		Assert.False(TempData.retryFlag);
	}

	/// <summary>
	/// Story 1 gives item 5 alone. Story 4 gives item 24 and, once every stage record has been
	/// marked cleared, item 25 as well.
	/// </summary>
	[Theory]
	[InlineData(1, 5, false)]
	[InlineData(4, 24, true)]
	public void MissionEndingGivesTheMissionItemThenTheLastOnceAllStagesAreCleared(int story, int item, bool allCleared)
	{
		TempData.storyNo = story;
		// Each record from loadAllStageInfo is marked cleared once and saved back before the scene
		// loads.
		if (allCleared)
			foreach (StageInfo s in SaveData.loadAllStageInfo()) { s.clearCount = 1; SaveData.saveStageInfo(s); }
		Application.LoadLevel("game_story_ending");
		Host.Run(20);
		Assert.Equal($"game_ending_m{story} game_ending_t{story}", Sprites("No Title"));
		GameObject anim = Obj("UI Root/Anim");
		anim.SendMessage("startSE01");
		Assert.Equal("se_missionclear", SE());
		anim.SendMessage("changeChara");
		Assert.Equal("game_ending_chara02", Sprites("Anim/Chara"));
		anim.SendMessage("onEnd");
		Assert.Null(anim.GetComponent<Animator>());
		Assert.True(SaveData.loadCollectionFromId(item));
		Assert.Equal(item, TempData.getCollectionNo);
		// The mission item is granted at onEnd, and get_collection is already among the loaded
		// levels at that point.
		Assert.Equal(new[] { "game_story_ending", "get_collection" }, Host.loadedLevels);

		// Item 25 is still missing 170 frames after onEnd. By 185 frames it is present only when
		// all stages are cleared, which also loads get_collection a second time.
		Host.Run(170);
		Assert.False(SaveData.loadCollectionFromId(25));
		Host.Run(15);
		Assert.Equal(allCleared, SaveData.loadCollectionFromId(25));
		Assert.Equal(allCleared ? 25 : item, TempData.getCollectionNo);
		Assert.Equal(allCleared ? 2 : 1, Host.loadedLevels.Count(l => l == "get_collection"));
		Click("Top");
		Assert.True(Loaded("top"));
	}
}
