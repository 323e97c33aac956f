/*
 * Plays stage 3-2 through its round: the briefing text, the start window and countdown, the timer,
 * and the clear or game-over window with its buttons. It also checks the star grading per stage
 * and a hidden collectible on stage 2-4. Each test loads the stage, starts it, plays or fails it
 * through the shared base helpers, and then reads SaveData records, window objects, console output
 * and the loaded level. The Started helper relies on the 3-2 controller's start-window state, so
 * it only holds while that stage is loaded.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The stage round (MasterController, GameStartWindow, the timer, the clear and game-over windows), on stage 3-2.</summary>
public class StageRoundTests : GameTest
{
	static UILabel Text { get { return Obj("UI Root/GameStoryTextPanel/TextLabel").GetComponent<UILabel>(); } }
	/// <summary>
	/// The round counts as started once the 3-2 controller stops showing its start window.
	/// </summary>
	static bool Started() { return !GameController_3_2.Instance.isShowingStartWindow; }

	[Fact]
	public void RoundFromBriefingToClearThenNextStage()
	{
		TempData.stageCnt = 1;
		LoadStage(3, 2, TempData.SELECT_MODE_STORY);
		// Loading the stage already counts one play.
		Assert.Equal(1, SaveData.loadStageInfo(3, 2).playCount);
		Host.Run(40);
		// The expected string here is the label text. While the first message types out, the full
		// message has to begin with what is shown so far.
		Assert.StartsWith(Text.text, OpeningTypeList.getMessage(0));
		Assert.True(Host.RunUntil(() => Text.text == OpeningTypeList.getMessage(0)));
		GameObject startButton = Obj("UI Root/Panel/GameStartWindow/Start Button");
		// A tap moves on to the second message. The start button appears only after a tap on the
		// last message.
		Host.Tap();
		Assert.True(Host.RunUntil(() => Text.text == OpeningTypeList.getMessage(1)));
		Assert.False(startButton.activeSelf);
		Host.Tap();
		Assert.True(startButton.activeSelf);
		Host.Click(startButton);
		// The stage info panel and timer window are already in place before the countdown starts.
		Assert.Equal(-400f, Obj("UI Root/Panel/StageInfoPanel").transform.localPosition.x);
		Assert.Equal(280f, Obj("UI Root/Panel/TimerWindow").transform.localPosition.y);
		CountDown();
		Assert.True(Host.RunUntil(Started));
		Host.Run(30);
		Assert.Equal("timer_num9", Obj("UI Root/Panel/TimerWindow/Num1").GetComponent<UISprite>().spriteName);

		Program.PlayMissiles(false);
		AssertClear();
		Assert.True(Host.RunUntil(() => Text.text == EndingTypeList.getMessage()));
		StageInfo info = SaveData.loadStageInfo(3, 2);
		Assert.Equal(1, info.clearCount);
		Assert.Equal(3, info.grade);
		// The saved clear time is the timer's result time, and this clear earns grade 3 with the
		// third star shown.
		Assert.Equal(TimerController.Instance.resultTime, info.clearTime);
		Assert.True(Obj("UI Root/Panel/GameClearWindow/StarField/Star3/Starfront").activeSelf);
		// Clearing 3-2 saves collection item 13 and loads the get_collection scene on top.
		Assert.True(SaveData.loadCollectionFromId(13));
		Assert.Contains("get_collection", Host.loadedLevels);
		Assert.True(Obj("UI Root/Panel/GameClearWindow/Link Button").activeSelf);
		// Mission 3 is saved as {1, 2}.
		Assert.Equal(new[] { 1, 2 }, SaveData.loadMission(3));

		Host.Click(Obj("UI Root/Panel/GameClearWindow/Next Button"));
		Host.Run(30);
		Assert.Equal("stage3_3", Application.loadedLevelName);
		Assert.Equal(3, TempData.stageNo);
	}

	[Fact]
	public void TimeUpShowsTimeupAndRetrySkipsTheBriefing()
	{
		LoadStage(3, 2);
		// A one-second start time makes the timer run out soon after the round starts.
		TimerController.Instance.startTime = 1;
		StartStage(Started);
		AssertGameOver(200);
		Assert.True(TimerController.Instance.timeup);
		// The game-over label shows "timeup" when time ran out and "zannen" otherwise.
		Obj("UI Root/Panel/GameOverWindow/GameOverLabel").SendMessage("startText");
		Assert.True(Obj("UI Root/Panel/GameOverWindow/GameOverLabel/timeup").activeSelf);
		Assert.False(Obj("UI Root/Panel/GameOverWindow/GameOverLabel/zannen").activeSelf);

		// Retry counts a second play and skips the briefing: the countdown appears within 60
		// frames while the story text panel stays hidden.
		Host.Click(Obj("UI Root/Panel/GameOverWindow/Retry Button"));
		Host.Run(30);
		Assert.True(TempData.retryFlag);
		Assert.Equal(2, SaveData.loadStageInfo(3, 2).playCount);
		Assert.True(Host.RunUntil(() => Obj("UI Root/Panel/GameStartWindow/CountDown").activeSelf, 60));
		Assert.False(Obj("UI Root/GameStoryTextPanel").activeSelf);
	}

	[Fact]
	public void WrongTapShowsZannenAndMenuAsksFirstInStoryMode()
	{
		LoadStage(3, 2, TempData.SELECT_MODE_STORY);
		StartStage(Started);
		Program.PlayMissiles(true);
		AssertGameOver();
		Obj("UI Root/Panel/GameOverWindow/GameOverLabel").SendMessage("startText");
		Assert.True(Obj("UI Root/Panel/GameOverWindow/GameOverLabel/zannen").activeSelf);

		// In story mode the game-over Menu button first asks for confirmation. Close keeps the
		// stage loaded, and OK goes to the story select scene.
		Host.Click(Obj("UI Root/Panel/GameOverWindow/Menu Button"));
		GameObject alert = Obj("AlertAction(Clone)/UI Root");
		Assert.True(alert.activeSelf);
		Host.Click(Obj("AlertAction(Clone)/UI Root/Close Button"));
		Assert.False(alert.activeSelf);
		Host.Run(30);
		Assert.Equal("stage3_2", Application.loadedLevelName);
		Host.Click(Obj("UI Root/Panel/GameOverWindow/Menu Button"));
		Host.Click(Obj("AlertAction(Clone)/UI Root/OK Button"));
		Host.Run(30);
		Assert.Equal("game_select_story", Application.loadedLevelName);
	}

	[Fact]
	public void LinkOpensTheStagesPageAfterOkOnly()
	{
		LoadStage(3, 2);
		StartStage(Started);
		Program.PlayMissiles(false);
		AssertClear();
		Assert.True(Host.RunUntil(() => Obj("UI Root/Panel/GameClearWindow/Link Button").activeSelf));
		// Outside story mode the clear window offers the link but not Next.
		Assert.False(Obj("UI Root/Panel/GameClearWindow/Next Button").activeSelf);
		// Closing the link alert prints nothing; only OK prints the OpenURL line.
		string printed = Output(() =>
		{
			Host.Click(Obj("UI Root/Panel/GameClearWindow/Link Button"));
			Host.Click(Obj("AlertLink(Clone)/UI Root/Close Button"));
		});
		Assert.Equal(string.Empty, printed);
		printed = Output(() =>
		{
			Host.Click(Obj("UI Root/Panel/GameClearWindow/Link Button"));
			Host.Click(Obj("AlertLink(Clone)/UI Root/OK Button"));
		});
		Assert.Equal("OpenURL https://jobs.example/job/12", printed.Trim());
		Host.Click(Obj("UI Root/Panel/GameClearWindow/Menu Button"));
		Host.Run(30);
		Assert.Equal("game_select_stage", Application.loadedLevelName);
	}

	[Fact]
	public void NextGoesToUnlockOnceWhenThreeFirstStagesAreCleared()
	{
		TempData.stageArray = new[] { 2, 3, 1, 4, 5, 6 };
		// Stories 1 and 2 have stage 1 cleared. The first 3-2 clear in story mode then sends Next
		// to the unlock scene, and the second round goes straight to stage3_3. The diagnosis flag
		// is saved in both rounds.
		foreach (int story in new[] { 1, 2 }) SaveData.saveStageInfo(new StageInfo { storyNo = story, stageNo = 1, clearCount = 1, grade = 1 });
		for (int round = 0; round < 2; round++)
		{
			LoadStage(3, 2, TempData.SELECT_MODE_STORY);
			StartStage(Started);
			Program.PlayMissiles(false);
			AssertClear();
			Assert.True(Host.RunUntil(() => Text.text == EndingTypeList.getMessage()));
			Host.Click(Obj("UI Root/Panel/GameClearWindow/Next Button"));
			Host.Run(30);
			Assert.Equal(round == 0 ? "unlock" : "stage3_3", Application.loadedLevelName);
			Assert.True(SaveData.loadShindanFlag());
		}
	}

	[Fact]
	public void RecordsKeepTheBestTimeAndGrade()
	{
		// An earlier record with grade 3 and a 59.5 s time. The round below scores lower, so the
		// best values have to survive.
		SaveData.saveStageInfo(new StageInfo { storyNo = 3, stageNo = 2, playCount = 4, clearCount = 2, clearTime = 59.5f, grade = 3 });
		LoadStage(3, 2);
		StartStage(Started);
		Program.PlayMissiles(false);
		// Twenty taps are set before the clear. The second star stays off, so this round grades
		// below 2.
		TempData.tapCount = 20;
		AssertClear();
		Host.Run(150);
		StageInfo info = SaveData.loadStageInfo(3, 2);
		// Plays and clears each go up by one (4 to 5, 2 to 3), while the grade and time keep the
		// earlier best.
		Assert.Equal(new[] { 5, 3, 3 }, new[] { info.playCount, info.clearCount, info.grade });
		Assert.Equal(59.5f, info.clearTime);
		Assert.False(Obj("UI Root/Panel/GameClearWindow/StarField/Star2/Starfront").activeSelf);
	}

	/// <summary>
	/// Each case sets a stage, a time, a tap count and the grade expected. Stage 1-1 gives 3 for 7
	/// taps, 2 for 8 and 1 for 6. Stage 1-2 is graded on time: 5.6 gives 3 and 3.0 gives 1.
	/// </summary>
	[Theory]
	[InlineData(1, 1, 0f, 7, 3)]
	[InlineData(1, 1, 0f, 8, 2)]
	[InlineData(1, 1, 0f, 6, 1)]
	[InlineData(1, 2, 5.6f, 0, 3)]
	[InlineData(1, 2, 3.0f, 0, 1)]
	[InlineData(1, 5, 0f, 99, 3)]
	[InlineData(2, 3, 0f, 34, 2)]
	[InlineData(3, 3, 5f, 0, 2)]
	[InlineData(4, 6, 0f, 5, 2)]
	[InlineData(4, 6, 0f, 2, 3)]
	public void StarCheckGradesEachStageOnTimeOrTaps(int story, int stage, float time, int taps, int grade)
	{
		// starNum takes only time and taps, so the stage is read from TempData, set here first.
		TempData.storyNo = story;
		TempData.stageNo = stage;
		Assert.Equal(grade, StarCheck.starNum(time, taps));
	}

	[Fact]
	public void HiddenItemShowsUntilTakenThenSavesAndLoadsTheCollection()
	{
		// A test-only 2-4 scene holding just the hidden item and a Player-tagged object.
		Host.Scene("stage2_4", () =>
		{
			GameObject item = Scenes.Node(null, "Item", typeof(Animator), typeof(BoxCollider2D), typeof(ItemCheckInGame), typeof(Item_2_4));
			Scenes.Tagged(null, "Player", "Player");
		});
		LoadStage(2, 4);
		Host.Run(2);
		GameObject found = Obj("Item");
		Assert.True(found.activeSelf);
		// Touching the item saves collection 28 and sets the animator's "get" flag. The
		// get_collection scene loads one frame later.
		Trigger(found, Obj("Player"));
		Assert.True(SaveData.loadCollectionFromId(28));
		Assert.True(found.GetComponent<Animator>().GetBool("get"));
		Host.Run(1);
		Assert.Equal(new[] { "stage2_4", "get_collection" }, Host.loadedLevels.ToArray());
		// Once the item is collected, reloading the stage leaves no "Item" object.
		LoadStage(2, 4);
		Host.Run(2);
		Assert.Null(GameObject.Find("Item"));
	}
}
