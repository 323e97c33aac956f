/*
 * Plays seven stages in stubbed scenes, each scene built by a builder method and registered with
 * Host.Scene before it is loaded. ClearThenFail drives each stage through a winning run and then a
 * failing run, checking the saved clear count and the game-over label. Play runs frames until a
 * result window shows, triggering contact between paired objects once they come close and letting
 * a per-frame user action tap. The scene objects are reached by path through Obj, and the stage
 * controllers through their Instance.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static Scenes;
using Object = UnityEngine.Object;

/// <summary>Stages 3-2 to 3-5 and 4-4 to 4-6, each played from its scene load to its clear, then again to its game over.</summary>
public class StagesBTests : GameTest
{
	static bool Shown() { return ClearWindow.activeSelf || OverWindow.activeSelf; }
	/// <summary>
	/// Returns the same object so a placement can be chained inside the setup expressions.
	/// </summary>
	static GameObject At(GameObject o, float x, float y = 0) { o.transform.localPosition = new Vector3(x, y, 0); return o; }
	static int No(string path) { return Obj(path).GetComponent<Animator>().GetInteger("no"); }
	/// <summary>
	/// Axis-aligned square test on world positions, not a distance: with reach 0.3, an offset of
	/// (0.2, 0.4) is not near. A reach of 0 is never met, because both comparisons are strict.
	/// </summary>
	static bool Near(GameObject a, GameObject b, float reach)
	{
		Vector3 d = a.transform.position - b.transform.position;
		return Math.Abs(d.x) < reach && Math.Abs(d.y) < reach;
	}
	// a tap every other frame while the user keeps tapping
	static void Tapping() { if (Time.frameCount % 2 == 0) Host.MouseDown(); else Host.MouseUp(); }

	/// <summary>Frames until a window shows: Unity's physics sends each (receiver, other) pair its contact once they come within reach; the user acts each frame.</summary>
	static void Play(Action user, float reach, params GameObject[] pairs)
	{
		// Pairs are read as (receiver, other) at even indexes, so the array length must be even;
		// met is indexed by the pair's first slot, so each pair triggers at most once.
		var met = new bool[pairs.Length];
		Assert.True(Host.RunUntil(() =>
		{
			// A pair is checked only while both objects are active in the hierarchy.
			for (int i = 0; i < pairs.Length; i += 2)
				if (!met[i] && pairs[i].activeInHierarchy && pairs[i + 1].activeInHierarchy && Near(pairs[i], pairs[i + 1], reach))
				{
					met[i] = true;
					Trigger(pairs[i], pairs[i + 1]);
				}
			// The user acts only while no window is up, so no input reaches the stage after it
			// ends.
			if (!Shown()) user();
			// RunUntil's result must be true, so a run that never shows a window fails the test.
			return Shown();
		}));
	}

	/// <summary>The stage from its load to its clear and saved record, then reloaded and played to its game-over window.</summary>
	static void ClearThenFail(int story, int stage, Func<bool> started, Action<bool> play, string overLabel = "zannen", float failTime = 0)
	{
		// The first load is the winning run, played with miss set to false.
		LoadStage(story, stage);
		StartStage(started);
		play(false);
		AssertClear();
		// Runs 101 frames after the clear window before the saved record is read.
		Host.Run(101);
		Assert.Equal(1, SaveData.loadStageInfo(story, stage).clearCount);

		// The second load is the failing run; its clear count must stay at the 1 saved by the
		// winning run.
		LoadStage(story, stage);
		// For stages that end on time-up, the timer start is shortened so the failing run ends
		// after failTime.
		if (failTime > 0) TimerController.Instance.startTime = failTime;
		StartStage(started);
		play(true);
		AssertGameOver();
		Assert.Equal(1, SaveData.loadStageInfo(story, stage).clearCount);
		// The label child named by overLabel shows only after startText has run.
		Obj("UI Root/Panel/GameOverWindow/GameOverLabel").SendMessage("startText");
		Assert.True(Obj("UI Root/Panel/GameOverWindow/GameOverLabel/" + overLabel).activeSelf);
	}

	[Fact]
	public void Stage3_2PlaysFromTheStart()
	{
		// With no arguments Main must return 0 and print the saved record; with --miss it must end
		// on the zannen window.
		Assert.Contains("grade 3 / StageInfo: story 3, stage 2, plays 1, clears 1,", Output(() => Assert.Equal(0, Program.Main(new string[0]))));
		Assert.Contains("game over window shown: zannen", Output(() => Program.Main(new[] { "--miss" })));
	}

	static void Stage3_3()
	{
		StageUI(30);
		GameObject world;
		GameController_3_3 gc = Controller<GameController_3_3>(out world);
		gc.handPrefab = Host.Asset(() => Node(null, "Hand", typeof(HandAttention), typeof(Animator)));
		gc.tapEffect = Host.Asset(() => new GameObject("TapEffect"));
		GameObject bridges = Node(world, "Bridges");
		// Bridges stand at x 1.5, 2.25, 3 and 5.5, with Border at 4 and Clear at 7, so the walk
		// meets three bridges, then the border, then the last bridge and the goal.
		foreach (float x in new[] { 1.5f, 2.25f, 3f, 5.5f }) At(Node(null, "bridge", typeof(Bridge_3_3), typeof(SpriteRenderer)), x).transform.parent = bridges.transform;
		At(Tagged(world, "Border", "StageBorder"), 4);
		At(Tagged(world, "Clear", "GameClear"), 7);
		Tagged(world, "Player", "Player", typeof(PlayerManager_3_3));
		Node(world, "Player/3-3_army", typeof(Animator));
	}

	[Fact]
	public void Stage3_3TapsBuildTheBridgesAheadOfTheWalk()
	{
		Host.Scene("stage3_3", Stage3_3);
		ClearThenFail(3, 3, () => !GameController_3_3.Instance.isShowingStartWindow, miss =>
		{
			GameObject[] bridges = Obj("World/Bridges").transform.Cast<Transform>().Select(t => t.gameObject).ToArray();
			GameObject player = Obj("World/Player");
			// Every object becomes a pair with the player as the receiver, within 0.3 of each
			// other; in the miss run nobody taps.
			Play(miss ? () => { } : Tapping, 0.3f, bridges.Concat(new[] { Obj("World/Border"), Obj("World/Clear") }).SelectMany(o => new[] { player, o }).ToArray());
			// Success needs all four bridges shown, and the miss run none.
			Assert.Equal(miss ? 0 : 4, bridges.Count(b => b.GetComponent<SpriteRenderer>().enabled));
		});
	}

	/// <summary>
	/// Tap counts are cumulative: 5 taps show the first bridge, 10 the second, and 20 the third, so
	/// 4, 19 and 20 probe either side of each threshold.
	/// </summary>
	[Theory]
	[InlineData(4, 0)]
	[InlineData(5, 1)]
	[InlineData(10, 2)]
	[InlineData(19, 2)]
	[InlineData(20, 3)]
	public void Stage3_3FirstBridgesTakeFiveTapsThenTen(int taps, int shown)
	{
		Host.Scene("stage3_3", Stage3_3);
		LoadStage(3, 3);
		StartStage(() => !GameController_3_3.Instance.isShowingStartWindow);
		for (int i = 0; i < taps; i++) Host.Tap();
		Assert.Equal(shown, Obj("World/Bridges").transform.Cast<Transform>().Count(t => t.GetComponent<SpriteRenderer>().enabled));
	}

	static void Stage3_4()
	{
		GameObject ui = StageUI(40), world;
		GameController_3_4 gc = Controller<GameController_3_4>(out world);
		gc.progressBar = Node(ui, "Progress", typeof(UISlider));
		gc.distanceSlider = Node(ui, "Distance", typeof(UISlider), typeof(DistanceSlider_3_4), typeof(Animator));
		Node(gc.distanceSlider, "Thumb", typeof(UISpriteAnimation), typeof(UISprite));
		Node(gc.distanceSlider, "Thumb/Oil");
		// Ship1 starts at x 1.2.
		gc.ship1 = At(Tagged(world, "Ship1", "Player", typeof(PlayerManager_3_4), typeof(Rigidbody2D)), 1.2f);
		gc.ship2 = Node(world, "Ship2");
		gc.ropeSystem = Node(world, "Rope", typeof(LineRenderer), typeof(Rigidbody));
		gc.ropeSystem.AddComponent<LineRopeRender>().target = gc.ship2.transform;
		gc.uiLayer = Node(ui, "UILayer");
		Node(ui, "Panel/GameStartWindow").GetComponent<GameStartWindow>().gc34 = gc;
		Node(world, "Wall1", typeof(Wall_mattress_3_4));
	}

	[Fact]
	public void Stage3_4TapsKeepTheShipAlongsideUntilTheFuelIsIn()
	{
		Host.Scene("stage3_4", Stage3_4);
		ClearThenFail(3, 4, () => !GameController_3_4.Instance.isShowingStartWindow, miss =>
		{
			if (miss) return;
			GameObject ship = Obj("World/Ship1");
			// Without taps the ship drifts left past -0.45.
			Assert.True(Host.RunUntil(() => ship.transform.localPosition.x < -0.45f));
			// Stands in for the physics contact with the mattress wall.
			Obj("World/Wall1").SendMessage("OnCollisionEnter2D", new Collision2D(ship));
			float x = ship.transform.localPosition.x;
			Host.Run(30);
			// After the wall contact the ship must hold its x for 30 frames.
			Assert.Equal(x, ship.transform.localPosition.x);
			Play(() =>
			{
				float px = ship.transform.localPosition.x, vx = ship.GetComponent<Rigidbody2D>().velocity.x;
				// Taps when the ship is left of -0.3 and still or moving left, or right of 0.3 and
				// moving right. Play gets reach 0 and no pairs, so it only waits for the window.
				if (px < -0.3f && vx <= 0 || px > 0.3f && vx > 0) Host.Tap();
			}, 0);
			// The clear requires a full progress bar.
			Assert.Equal(1f, Obj("UI Root/Progress").GetComponent<UISlider>().value);
		}, "timeup", 3);
	}

	static void Stage3_5()
	{
		StageUI(60);
		GameObject world;
		GameController_3_5 gc = Controller<GameController_3_5>(out world);
		gc.world = world;
		// One target prefab for each type 0, 1 and 2.
		gc.target = new[] { 0, 1, 2 }.Select(type => Host.Asset(() =>
		{
			var root = new GameObject("Target" + type);
			Target_3_5 t = Add<Target_3_5>(root, "Body");
			t.type = type;
			t.numField = Node(root, "Body/Number", typeof(Animator));
			t.gameObject.AddComponent<Animator>();
			return root;
		})).ToArray();
		At(Node(null, "SpawnPos_right"), 5);
		At(Node(null, "SpawnPos_left"), -5);
		GameObject board = Node(world, "AnswerBoard_3_5");
		// Thumbnail sprites are named by type index, so the question's sprite name parses back to
		// a type.
		board.AddComponent<AnswerBoard_3_5>().thumnail = new[] { "0", "1", "2" }.Select(n => new Sprite { name = n }).ToArray();
		Clock_3_5 clock = Add<Clock_3_5>(board, "Clock");
		clock.startTime = 1;
		clock.secondHand = Node(board, "Clock/SecondHand");
		Node(board, "AnswerNumber", typeof(Animator));
		Node(board, "maru").SetActive(false);
		Node(board, "batsu").SetActive(false);
		Node(board, "Thumnail", typeof(SpriteRenderer));
		board.SetActive(false);
		Node(world, "3-5_effect_radio");
		Tagged(world, "Player", "Player", typeof(Animator), typeof(PlayerManager_3_5));
	}

	[Fact]
	public void Stage3_5CountsTheNumberOfTheAskedTarget()
	{
		Host.Scene("stage3_5", Stage3_5);
		ClearThenFail(3, 5, () => !GameController_3_5.Instance.isShowingStartWindow, miss =>
		{
			const string board = "World/AnswerBoard_3_5/";
			var shown = new int[3];
			for (int round = 0; round < 3; round++)
			{
				for (int i = 0; i < 3; i++)
				{
					Target_3_5 t = null;
					// Waits until a target exists, then stores the number it shows under its type.
					Assert.True(Host.RunUntil(() => (t = (Target_3_5)Object.FindObjectOfType(typeof(Target_3_5))) != null));
					shown[t.type] = t.transform.Find("Number").GetComponent<Animator>().GetInteger("no");
					Host.Run(30);
					// Stands in for the animation event that moves to the next target.
					t.SendMessage("NextTarget");	// the target's animation event
				}
				for (int q = 0; q < 3; q++)
				{
					// One frame lets the board show the question before the thumbnail is read.
					Host.Run(1);
					int asked = int.Parse(Obj(board + "Thumnail").GetComponent<SpriteRenderer>().sprite.name);
					// Taps the forward distance from the shown answer to the stored number on a
					// 0–9 dial: stored 3 and shown 7 give (3 - 7 + 10) % 10 = 6 taps. The miss run
					// adds one tap.
					for (int n = (shown[asked] - No(board + "AnswerNumber") + 10) % 10 + (miss ? 1 : 0); n > 0; n--) Host.Tap();
					Assert.True(Host.RunUntil(() => Obj(board + "maru").activeSelf || Obj(board + "batsu").activeSelf));
					// The miss run stops at its first wrong answer.
					if (miss) return;
					// Waits for the maru mark to hide before the next question.
					Assert.True(Host.RunUntil(() => !Obj(board + "maru").activeSelf));
				}
			}
		});
	}

	static void Stage4_4()
	{
		StageUI(30);
		GameObject world;
		GameController_4_4 gc = Controller<GameController_4_4>(out world);
		gc.world = world;
		Node(world, "BallContainer");
		Node(world, "BulletContainer");
		// Balls sit one above the other at y 3.74 and 4.74, with the goal between them at 4.24.
		gc.lastBalls = new[] { 3.74f, 4.74f }.Select((y, i) => At(Tagged(world, "Ball" + i, "enemy", typeof(BallScript_4_4)), 4, y)).ToArray();
		At(Tagged(world, "Goal", "goal"), 6, 4.24f);
		PlayerManager_4_4 player = Tagged(world, "Player", "Player", typeof(Animator)).AddComponent<PlayerManager_4_4>();
		player.world = world;
		player.animator = player.GetComponent<Animator>();
		player.lockAnim = Node(world, "Lock", typeof(Animator)).GetComponent<Animator>();
		player.hitEffect = Host.Asset(() => new GameObject("HitEffect"));
	}

	[Fact]
	public void Stage4_4TapsChangeToTheOpenLane()
	{
		Host.Scene("stage4_4", Stage4_4);
		ClearThenFail(4, 4, () => !GameController_4_4.Instance.isShowingStartWindow, miss =>
		{
			GameObject player = Obj("World/Player"), ball0 = Obj("World/Ball0");
			// Exactly one of the two balls must be active.
			Assert.NotEqual(ball0.activeSelf, Obj("World/Ball1").activeSelf);
			// The winning run taps once when Ball0 is active and the miss run when it is not, so
			// the two runs end in opposite lanes.
			if (ball0.activeSelf != miss) Host.Tap();
			Play(() => { }, 0.6f, player, ball0, player, Obj("World/Ball1"), player, Obj("World/Goal"));
			// The Lock animator reads 1 after the clear and 0 after the miss.
			Assert.Equal(miss ? 0 : 1, No("World/Lock"));
		});
	}

	static void Stage4_5()
	{
		StageUI(30);
		GameObject world;
		GameController_4_5 gc = Controller<GameController_4_5>(out world);
		gc.world = world;
		gc.Human = Node(world, "Human", typeof(Animator));
		At(Tagged(world, "Player", "Player", typeof(Animator), typeof(PlayerManager_4_5)), -2);
		At(Tagged(world, "Fisher", "Fisher"), 3);
		// Fish start at x -8 and -14 behind the player at -2 and swim toward the fisher at 3.
		foreach (int x in new[] { 8, 14 }) Node(At(Node(world, "Fish" + x, typeof(Fish_4_5), typeof(BoxCollider2D)), -x), "4-5_fish", typeof(Animator));
	}

	[Fact]
	public void Stage4_5LightFindsTheFishBeforeTheyReachTheFisher()
	{
		Host.Scene("stage4_5", Stage4_5);
		ClearThenFail(4, 5, () => !GameController_4_5.Instance.isShowingStartWindow, miss =>
		{
			GameObject player = Obj("World/Player"), fisher = Obj("World/Fisher"), fish8 = Obj("World/Fish8"), fish14 = Obj("World/Fish14");
			Func<GameObject, bool> found = f => f.transform.Find("4-5_fish").GetComponent<Animator>().GetInteger("no") == 1;
			// Taps only while a fish that is not yet found is within 1 of the player. Each fish is
			// the receiver for its contact with the player and with the fisher.
			Play(() => { if (!miss && new[] { fish8, fish14 }.Any(f => Near(f, player, 1) && !found(f))) Tapping(); }, 1,
				fish8, player, fish14, player, fish8, fisher, fish14, fisher);
			Assert.Equal(!miss, found(fish8) && found(fish14));
			// The Human animator reads 1 only in the miss run.
			Assert.Equal(miss ? 1 : 0, No("World/Human"));
		});
	}

	static void Stage4_6()
	{
		StageUI(30);
		GameObject world;
		GameController_4_6 gc = Controller<GameController_4_6>(out world);
		gc.world = world;
		gc.battery = Node(world, "Battery");
		gc.launchPos = Node(world, "Battery/LaunchPos");
		gc.arrow = Node(world, "Arrow");
		gc.missile = Host.Asset(() => Tagged(null, "Missile", "missile", typeof(Rigidbody2D), typeof(SpriteRenderer), typeof(RocketScript)));
		Tagged(world, "Player", "Player", typeof(Animator), typeof(PlayerManager_4_6));
		// The key sits at (3, 3) beside the battery at the world origin, an angle of 45 degrees.
		At(Node(world, "Key", typeof(Key_4_6)), 3, 3);
	}

	[Fact]
	public void Stage4_6HoldAimsTheMissileAtTheKey()
	{
		Host.Scene("stage4_6", Stage4_6);
		ClearThenFail(4, 6, () => !GameController_4_6.Instance.isShowingStartWindow, miss =>
		{
			Host.MouseDown();
			// Holding turns the battery; release at 44.5 degrees aims near the key, and release at
			// 60 overshoots it.
			Assert.True(Host.RunUntil(() => Obj("World/Battery").transform.rotation.eulerAngles.z >= (miss ? 60 : 44.5f)));
			Host.MouseUp();
			// One frame after release gives the missile that the release fires.
			Host.Run(1);
			GameObject missile = GameObject.FindWithTag("missile");
			// The key is the receiver, within 0.2 of the missile.
			Play(() => { }, 0.2f, Obj("World/Key"), missile);
			Assert.True(missile.GetComponent<SpriteRenderer>().enabled);
			Assert.Equal(miss ? 0 : CharaState.CLEAR, No("World/Player"));
		}, "timeup", 3);
	}

	[Fact]
	public void Stage4_6NextShotWaitsSixtyFramesAfterTheLast()
	{
		Host.Scene("stage4_6", Stage4_6);
		LoadStage(4, 6);
		StartStage(() => !GameController_4_6.Instance.isShowingStartWindow);
		Func<int> shots = () => GameObject.FindGameObjectsWithTag("missile").Length;
		Host.Tap();
		// The second tap comes too early and fires nothing.
		Assert.Equal(1, shots());
		Host.Tap();
		Assert.Equal(1, shots());
		Host.Run(60);
		Host.Tap();
		Assert.Equal(2, shots());
		// The blocked tap is not counted.
		Assert.Equal(2, TempData.tapCount);
	}
}
