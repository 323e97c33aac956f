/*
 * Builds six stages in code and plays each twice: once through its own input rules to the clear,
 * then into a game over. The constructor registers a scene builder per stage. Every builder lays
 * out a stage UI, a controller with its "World" object, a tagged player and the tagged trigger
 * objects its tests touch. Each test starts its stage through Go, drives it with taps, mouse
 * presses, frames and trigger messages, and checks the player's position, the gameover effect, the
 * timer and the saved clear record.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Stages 1-1, 1-2, 1-3, 2-4, 2-5 and 3-1, each played from its scene to the clear, then to a game over.</summary>
public class StagesATests : GameTest
{
	public StagesATests()
	{
		Host.Scene("stage1_1", Stage1_1);
		Host.Scene("stage1_2", Stage1_2);
		Host.Scene("stage1_3", Stage1_3);
		Host.Scene("stage2_4", Stage2_4);
		Host.Scene("stage2_5", Stage2_5);
		Host.Scene("stage3_1", Stage3_1);
	}

	/// <summary>
	/// The hand prompt is an asset that the controllers clone as "Hand(Clone)" under "UI Root". The
	/// tests check that it is removed.
	/// </summary>
	static GameObject Hand() { return Host.Asset(() => Scenes.Node(null, "Hand", typeof(Animator), typeof(HandAttention))); }
	/// <summary>
	/// The gameover effect starts inactive, so the tests can show that a death switches it on.
	/// </summary>
	static GameObject Effect(GameObject world) { GameObject e = Scenes.Node(world, "gameover"); e.SetActive(false); return e; }
	/// <summary>
	/// Creates one node per tag, named the same as its tag, e.g. "World/goal" tagged "goal".
	/// </summary>
	static void Tags(GameObject world, params string[] tags) { foreach (string t in tags) Scenes.Tagged(world, t, t); }

	static void Stage1_1()
	{
		Scenes.StageUI(30);
		GameObject w;
		Scenes.Controller<GameController_1_1>(out w).handPrefab = Hand();
		Scenes.Tagged(w, "scroll/Player", "Player", typeof(Animator), typeof(PlayerManager_1_1)).GetComponent<PlayerManager_1_1>().gameoverEffect = Effect(w);
		Tags(w, "HitArea1", "GameClear", "HandAttentionHide");
	}

	static void Stage1_2()
	{
		Scenes.StageUI(20);
		GameObject w;
		GameController_1_2 gc = Scenes.Controller<GameController_1_2>(out w);
		GameObject[] whale = new[] { "whale", "whale/spray", "whale/open", "whale/close" }.Select(n => Scenes.Node(w, n)).ToArray();
		gc.world = w; gc.whale = whale[0]; gc.whale_spray = whale[1]; gc.whale_open = whale[2]; gc.whale_close = whale[3];
		GameObject p = Scenes.Tagged(w, "Player", "Player", typeof(Animator), typeof(PlayerManager_1_2));
		// Twenty one-pixel sprites fill the chain animation's frames.
		Scenes.Node(p, "ChainAnimation", typeof(SpriteRenderer), typeof(ChainAnimation)).GetComponent<ChainAnimation>().chains = Enumerable.Range(0, 20).Select(i => Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f), 100)).ToArray();
		PlayerManager_1_2 pm = p.GetComponent<PlayerManager_1_2>();
		pm.gameoverEffect = Effect(w);
		// Six fish, each with an enemy-tagged body and a spray node. The 1-2 test watches Fish0's
		// spray and body.
		pm.fishes = Enumerable.Range(0, 6).Select(i =>
		{
			GameObject f = Scenes.Node(w, "Fish" + i, typeof(FishManager_1_2));
			Scenes.Tagged(f, "1-2_fish", "enemy", typeof(Animator), typeof(FishEventSender_1_2));
			Scenes.Node(f, "1-2_whalespray");
			return f;
		}).ToArray();
		Tags(w, "goal", "launcher");
	}

	static void Stage1_3()
	{
		Scenes.StageUI(30);
		GameObject w;
		GameController_1_3 gc = Scenes.Controller<GameController_1_3>(out w);
		gc.world = w;
		gc.handPrefab = Hand();
		gc.launchPos = Scenes.Node(w, "launchPos");
		gc.launchUpPos = new[] { Scenes.Node(w, "launchUp") };
		// The spawn point is set to (3, -4, 0), and the 1-3 test expects an enemy clone at exactly
		// that position.
		gc.launchUpPos[0].transform.position = new Vector3(3, -4, 0);
		// Two enemy assets, each an "Enemy" root with an enemy-tagged "body" child. The game-over
		// check touches that child.
		gc.enemies = new[] { 0, 1 }.Select(i => Host.Asset(() => Scenes.Tagged(Scenes.Node(null, "Enemy"), "body", "enemy", typeof(Enemy1_3)).transform.parent.gameObject)).ToArray();
		Scenes.Tagged(w, "Player", "Player", typeof(Animator), typeof(PlayerManager_1_3));
		Tags(w, "goal", "launcher");
	}

	static void Stage2_4()
	{
		Scenes.StageUI(30);
		GameObject w;
		Scenes.Controller<GameController_2_4>(out w);
		Scenes.Tagged(w, "Player", "Player", typeof(PlayerManager_2_4));
		Tags(w, "goal", "enemy");
	}

	static void Stage2_5()
	{
		GameObject ui = Scenes.StageUI(20), w;
		Scenes.Controller<GameController_2_5>(out w).world = w;
		foreach (string n in new[] { "2-5_dog", "2-5_target" }) Scenes.Node(w, n, typeof(Animator));
		GameObject p = Scenes.Tagged(w, "Player", "Player");
		Scenes.Node(p, "player/shotPos");
		PlayerManager_2_5 pm = p.AddComponent<PlayerManager_2_5>();
		pm.bullet = Host.Asset(() => Scenes.Node(null, "Bullet", typeof(BoxCollider2D)));
		pm.canSlider = Scenes.Node(ui, "CanSlider", typeof(UISlider));
		Scenes.Node(w, "Can/EffectPos");
		// The can gets an EffectPos child and a hit-effect asset for its hits.
		Scenes.Add<Can_2_5>(w, "Can").effect = Host.Asset(() => Scenes.Node(null, "Hit", typeof(HitEffect_2_5)));
	}

	static void Stage3_1()
	{
		GameObject ui = Scenes.StageUI(30), w;
		GameController_3_1 gc = Scenes.Controller<GameController_3_1>(out w);
		gc.world = w;
		gc.progressBar = Scenes.Node(ui, "ProgressBar", typeof(UISlider));
		gc.playerLayer = Scenes.Node(w, "PlayerLayer");
		gc.ducks = Scenes.Node(w, "Ducks");
		Scenes.Tagged(gc.playerLayer, "Player", "Player", typeof(Animator), typeof(PlayerManager_3_1));
		// Six checkpoints and six ducks, each duck with a duck node and a splash node, indexed 0
		// to 5 to match the loop in the 3-1 test.
		for (int i = 0; i < 6; i++)
		{
			Scenes.Add<CheckPoint_3_1>(w, "Check" + i);
			foreach (string n in new[] { "3-1_duck", "3-1_water_splash" }) Scenes.Node(gc.ducks, "Duck" + i + "/" + n, typeof(Animator));
			Scenes.Add<Duck_3_1>(gc.ducks, "Duck" + i);
		}
	}

	static void Go(int story, int stage, float time = 0)
	{
		LoadStage(story, stage);
		// A start time above zero shortens the timer, which the time-up cases use. The default 0
		// leaves it unchanged.
		if (time > 0) TimerController.Instance.startTime = time;
		StartStage(() => !Obj("UI Root/Panel/GameStartWindow").activeSelf);
	}

	/// <summary>The clear window is up and, once its records are written, the stage counts one clear.</summary>
	static StageInfo Cleared(int story, int stage)
	{
		AssertClear();
		// 105 frames gives the clear window time to write the stage's records before they are
		// read.
		Host.Run(105);
		StageInfo info = SaveData.loadStageInfo(story, stage);
		Assert.Equal(1, info.clearCount);
		return info;
	}

	/// <summary>
	/// Sends a stay message, which some stages need before the goal or a hit takes effect.
	/// </summary>
	static void Stay(GameObject receiver, GameObject other) { receiver.SendMessage("OnTriggerStay2D", Collider(other)); }

	[Fact]
	public void Stage1_1CrawlsUnderObstaclesToTheClearAndDiesStandingUp()
	{
		Go(1, 1);
		GameObject p = Obj("World/scroll/Player"), area = Obj("World/HitArea1");
		// The hand prompt starts with animation number 2, and touching the HandAttentionHide
		// trigger removes it.
		Assert.Equal(2, Obj("UI Root/Hand(Clone)").GetComponent<Animator>().GetInteger("no"));
		Trigger(p, Obj("World/HandAttentionHide"));
		Assert.Null(Obj("UI Root/Hand(Clone)"));
		// Seven obstacles crawled under: hold the mouse, enter the hit area while down, leave it,
		// release. None of them starts the gameover effect.
		for (int i = 0; i < 7; i++)
		{
			Host.MouseDown();
			Host.Run(5);
			Trigger(p, area);
			Host.Run(20);
			p.SendMessage("OnTriggerExit2D", Collider(area));
			Host.MouseUp();
			Host.Run(5);
		}
		Assert.False(Obj("World/gameover").activeSelf);
		Trigger(p, Obj("World/GameClear"));
		Assert.Equal(3, Cleared(1, 1).grade);

		Go(1, 1);
		// Entering the hit area without holding the mouse starts the gameover effect right away.
		Trigger(Obj("World/scroll/Player"), Obj("World/HitArea1"));
		Assert.True(Obj("World/gameover").activeSelf);
		Assert.Null(Obj("UI Root/Hand(Clone)"));
		AssertGameOver(70);
	}

	[Fact]
	public void Stage1_2HoldDropsTheAnchorReachesTheGoalAndAFishSinksTheShip()
	{
		Go(1, 2);
		GameObject p = Obj("World/Player");
		Host.MouseDown();
		Host.Run(200);
		// Holding the mouse for 200 frames stops the ship: x stays the same over the next 10
		// frames. Releasing moves it further right.
		float x = p.transform.position.x;
		Host.Run(10);
		Assert.Equal(x, p.transform.position.x);
		Host.MouseUp();
		Host.Run(200);
		Assert.True(p.transform.position.x > x);
		// Reaching the goal pauses the timer, and a stay message on the goal completes the clear.
		Trigger(p, Obj("World/goal"));
		Assert.True(TimerController.Instance.paused);
		Stay(p, Obj("World/goal"));
		Cleared(1, 2);

		Go(1, 2);
		p = Obj("World/Player");
		// The launcher shows the whale spray, the fish body appears within 80 frames, and staying
		// in contact with it sinks the ship.
		Trigger(p, Obj("World/launcher"));
		Assert.True(Obj("World/Fish0/1-2_whalespray").activeSelf);
		GameObject fish = Obj("World/Fish0/1-2_fish");
		Assert.True(Host.RunUntil(() => fish.activeSelf, 80));
		Stay(p, fish);
		Assert.True(Obj("World/gameover").activeSelf);
		AssertGameOver(70);
	}

	[Fact]
	public void Stage1_3DodgesOnTapsToTheGoalAndAShotEndsIt()
	{
		Go(1, 3);
		GameObject p = Obj("World/Player");
		Assert.NotNull(Obj("UI Root/Hand(Clone)"));
		float y = p.transform.position.y;
		// The first tap removes the hand and lifts the player by more than one unit. All eight
		// taps are counted.
		Host.Tap();
		Host.Run(20);
		Assert.Null(Obj("UI Root/Hand(Clone)"));
		Assert.True(p.transform.position.y > y + 1);
		for (int i = 1; i < 8; i++) Host.Tap();
		Assert.Equal(8, TempData.tapCount);
		Trigger(p, Obj("World/launcher"));
		Assert.Contains(Obj("World").transform.Cast<Transform>(), t => t.name == "Enemy(Clone)" && t.position.Equals(new Vector3(3, -4, 0)));
		Trigger(p, Obj("World/goal"));
		Assert.Equal(3, Cleared(1, 3).grade);

		Go(1, 3);
		p = Obj("World/Player");
		Assert.True(Host.RunUntil(() => Obj("World/Enemy(Clone)") != null, 20));
		// With the player far to the left, the stage keeps spawning until six enemies exist after
		// 1000 frames.
		p.transform.position = new Vector3(-20, p.transform.position.y);
		Host.Run(1000);
		Assert.Equal(6, Obj("World").transform.Cast<Transform>().Count(t => t.name == "Enemy(Clone)"));
		// The timer sprites read at the hit still match at the game over, so the timer stops when
		// the player is hit.
		Func<string> timeLeft = () => string.Join(" ", Obj("UI Root/Panel/TimerWindow").GetComponentsInChildren<UISprite>().Select(s => s.spriteName));
		Trigger(p, Obj("World/Enemy(Clone)/body"));
		string atHit = timeLeft();
		AssertGameOver(40);
		Assert.Equal(CharaState.DEAD, p.GetComponent<Animator>().GetInteger("no"));
		Obj("UI Root/Panel/GameOverWindow/GameOverLabel").SendMessage("startText");
		Assert.True(Obj("UI Root/Panel/GameOverWindow/GameOverLabel/zannen").activeSelf);
		Assert.Equal(atHit, timeLeft());
	}

	[Fact]
	public void Stage2_4TapsFlipClimbAndDescentToTheGoalAndAnEnemyEndsIt()
	{
		Go(2, 4);
		Transform p = Obj("World/Player").transform;
		// The player first climbs up and to the right. A tap turns the climb into a descent while
		// it keeps moving right.
		Host.Run(30);
		Vector3 a = p.position;
		Assert.True(a.x > 0 && a.y > 0);
		Host.Tap();
		Host.Run(30);
		Assert.True(p.position.x > a.x && p.position.y < a.y);
		Trigger(p.gameObject, Obj("World/goal"));
		Assert.True(TimerController.Instance.paused);
		Cleared(2, 4);

		Go(2, 4);
		Trigger(Obj("World/Player"), Obj("World/enemy"));
		AssertGameOver(40);
	}

	static void Shoot(int shots)
	{
		for (int i = 0; i < shots; i++)
		{
			Host.Tap();
			// Each shot is a tap followed by the can receiving a trigger from the new bullet.
			Obj("World/Can").SendMessage("OnTriggerEnter2D", Collider(Obj("World/Bullet(Clone)")));
		}
	}

	[Fact]
	public void Stage2_5NinetyHitsOpenTheCanAndTimeRunsOutOtherwise()
	{
		Go(2, 5);
		// Ninety hits fill the can slider, open the target and leave no bullet. Even 80 frames
		// later the clear window is not up yet.
		Shoot(90);
		Assert.Null(Obj("World/Bullet(Clone)"));
		Assert.Equal(1f, Obj("UI Root/CanSlider").GetComponent<UISlider>().value);
		Assert.True(Obj("World/2-5_target").GetComponent<Animator>().GetBool("open"));
		Host.Run(80);
		Assert.False(ClearWindow.activeSelf);
		Cleared(2, 5);

		// With a one-second timer, ten hits are not enough, and the round ends on time-up.
		Go(2, 5, 1);
		Shoot(10);
		AssertGameOver(150);
		Assert.True(TimerController.Instance.timeup);
	}

	[Fact]
	public void Stage3_1SixDucksSavedClearAndAMissedDuckAtACheckpointEndsIt()
	{
		Go(3, 1);
		GameObject p = Obj("World/PlayerLayer/Player");
		for (int i = 0; i < 6; i++)
		{
			// Each duck: wait for the player to rise, tap, wait for it to dive below -2.5, then
			// touch the duck and its checkpoint. The duck's "save" flag has to be set.
			Assert.True(Host.RunUntil(() => p.transform.localPosition.y > -0.5f, 300));
			Host.Tap();
			Assert.True(Host.RunUntil(() => p.transform.localPosition.y < -2.5f, 300));
			Trigger(Obj("World/Ducks/Duck" + i), p);
			Trigger(Obj("World/Check" + i), p);
			Assert.True(Obj("World/Ducks/Duck" + i + "/3-1_duck").GetComponent<Animator>().GetBool("save"));
		}
		Assert.Equal(3, Cleared(3, 1).grade);

		Go(3, 1);
		// Reaching the first checkpoint without saving its duck ends the round.
		Trigger(Obj("World/Check0"), Obj("World/PlayerLayer/Player"));
		AssertGameOver(70);
	}
}
