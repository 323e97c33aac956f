// Scene builders: Unity scenes and prefabs are Unity data and are not written; these make just the objects the
// scripts look up (names, paths, tags, public fields), with the project's own scripts on them. The tests reuse them.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Builds only the objects and fields the scripts look up by name, path or tag; every other part of
/// a scene is left out.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Common turns each name into a half-second clip on SEManager, so a name used with PlaySE
	/// needs an entry here.
	/// </summary>
	public static readonly string[] SE = {
		"se_count", "se_start", "se_title01", "se_title02", "se_title03", "se_grade1", "se_grade2", "se_grade3",
		"se_gameover", "se_gameclear", "se_za", "se_poyon", "se_pyon", "se_da_short", "se_done", "se_cure", "se_da",
		"se_correct", "se_incorrect", "se_kaihuku1", "se_go", "se_kira", "se_myjob_op", "se_missionclear", "se_btn" };

	/// <summary>The object at path under parent (or a root), made on demand, with these components added.</summary>
	public static GameObject Node(GameObject parent, string path, params Type[] components)
	{
		// Walks the path one part at a time. Each part is found under the current node, or made
		// when it is missing.
		GameObject node = parent;
		foreach (string part in path.Split('/'))
		{
			// With no parent the first part is never looked up. Node(null, "X") called twice
			// therefore makes two separate roots.
			Transform found = node == null ? null : node.transform.Find(part);
			if (found != null) { node = found.gameObject; continue; }
			var made = new GameObject(part);
			if (node != null) made.transform.parent = node.transform;
			node = made;
		}
		// Components are added even when the node already existed, so a repeated call stacks
		// duplicates.
		foreach (Type t in components) node.AddComponent(t);
		return node;
	}

	public static T Add<T>(GameObject parent, string path) where T : Component { return Node(parent, path).AddComponent<T>(); }

	/// <summary>A button whose NGUI click calls back, as a UIEventTrigger set in the scene.</summary>
	public static GameObject Button(GameObject parent, string path, EventDelegate.Callback onClick)
	{
		GameObject b = Node(parent, path);
		b.AddComponent<UIEventTrigger>().onClick.Add(new EventDelegate(onClick));
		b.AddComponent<CustomUIPlaySound>();
		return b;
	}

	/// <summary>
	/// Mono clip at 44100 samples per second. For example, 0.5 s gives 22050 samples and 60 s gives
	/// 2,646,000.
	/// </summary>
	public static AudioClip Clip(string name, float seconds) { return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false); }

	/// <summary>Registers the prefabs that the singletons load with Resources.Load.</summary>
	public static void Prefabs()
	{
		// The clip names must match the names passed to PlayBGM, since BGMManager finds its clip
		// by name.
		Host.Prefab("Sound/BGMManager", Host.Asset(() =>
		{
			var o = new GameObject("BGMManager");
			o.AddComponent<BGMManager>().BGMList = new[] { "OPBGM", "menuBGM", "gameBGM" }.Select(n => Clip(n, 60)).ToList();
			return o;
		}));
		// The callbacks are picked by lambdas because the alert component exists only inside the
		// factory.
		Alert<AlertAction>("AlertAction", a => a.ok, a => a.close);
		Alert<AlertLink>("AlertLink", a => a.ok, a => a.close);
	}

	/// <summary>An alert prefab: its "UI Root" (hidden) with OK and Close buttons.</summary>
	static void Alert<T>(string name, Func<T, EventDelegate.Callback> ok, Func<T, EventDelegate.Callback> close) where T : Component
	{
		Host.Prefab("alert/" + name, Host.Asset(() =>
		{
			var o = new GameObject(name);
			T alert = o.AddComponent<T>();
			// "UI Root" is made inactive first; the buttons are added beneath it afterwards.
			Node(o, "UI Root").SetActive(false);
			Button(o, "UI Root/OK Button", ok(alert));
			Button(o, "UI Root/Close Button", close(alert));
			return o;
		}));
	}

	/// <summary>What every screen holds: the camera, the sound effects and the analytics.</summary>
	public static void Common()
	{
		// The tag lets Camera.main find this camera.
		Node(null, "Main Camera", typeof(Camera)).tag = "MainCamera";
		Add<SEManager>(null, "SEManager").SEList = SE.Select(n => Clip(n, 0.5f)).ToList();
		GoogleAnalyticsController ga = Add<GoogleAnalyticsController>(null, "GoogleAnalytics");
		ga.ga = ga.gameObject.AddComponent<CGoogleAnalytics>();
	}

	/// <summary>A stage's UI Root (briefing, start, countdown, timer, clear and game-over windows), MasterController and TimerController.</summary>
	public static GameObject StageUI(float startTime)
	{
		Common();
		GameObject ui = Node(null, "UI Root");
		Node(ui, "SceneEffectBlack", typeof(UISprite), typeof(SceneEffect));
		Add<GameStoryTextPanelScript>(ui, "GameStoryTextPanel");
		Node(ui, "GameStoryTextPanel/Kouhoukan", typeof(UISprite));
		Node(ui, "GameStoryTextPanel/TextLabel", typeof(UILabel), typeof(TextTypeWriterInGame));
		// Bg is made only so that its parent, Panel, exists; panel is that parent.
		GameObject panel = Node(ui, "Panel/Bg").transform.parent.gameObject;
		Add<StageInfoPanel>(panel, "StageInfoPanel");
		Add<TimerWindow>(panel, "TimerWindow").m_numbers = new[] { "Num10", "Num1", "Num01" }.Select(n => Add<UISprite>(panel, "TimerWindow/" + n)).ToArray();

		GameStartWindow start = Add<GameStartWindow>(panel, "GameStartWindow");
		Button(panel, "GameStartWindow/Start Button", start.StartCountDownAnimation);
		Node(panel, "GameStartWindow/StartLabel");
		// The countdown starts hidden.
		Node(panel, "GameStartWindow/CountDown", typeof(CountDownManager), typeof(Animator)).SetActive(false);
		Add<GuestManager>(panel, "GameStartWindow/GuestObject");
		Node(panel, "GameStartWindow/GuestObject/chara", typeof(Animator), typeof(SpriteRenderer));

		GameClearWindow clear = Add<GameClearWindow>(panel, "GameClearWindow");
		// Hidden until the stage is cleared.
		clear.gameObject.SetActive(false);
		Button(panel, "GameClearWindow/Next Button", clear.gotoNextStage);
		Button(panel, "GameClearWindow/Menu Button", clear.gotoStartStage);
		Node(panel, "GameClearWindow/Menu Button/Sprite", typeof(UISprite));
		Button(panel, "GameClearWindow/Link Button", clear.gotoLinkPage);
		foreach (string n in new[] { "ClearLabel_en", "Gokou" }) Node(panel, "GameClearWindow/" + n);
		// Disabled so that GameClearWindow starts this tween by enabling it.
		Add<TweenPosition>(panel, "GameClearWindow/ClearLabel_jp").enabled = false;
		Add<GameClearStarts>(panel, "GameClearWindow/Kirakira/bg_stars");
		Add<GameClearShines>(panel, "GameClearWindow/Kirakira/bg_shines");
		for (int i = 1; i <= 6; i++)
		{
			Add<TweenAlpha>(panel, "GameClearWindow/Kirakira/bg_stars/bg_star" + i);
			Add<TweenAlpha>(panel, "GameClearWindow/Kirakira/bg_shines/bg_shine" + i);
		}
		Add<StarField>(panel, "GameClearWindow/StarField");
		for (int i = 1; i <= 3; i++)
		{
			Add<Star>(panel, "GameClearWindow/StarField/Star" + i);
			Node(panel, "GameClearWindow/StarField/Star" + i + "/Starfront");
			Add<TweenAlpha>(panel, "GameClearWindow/StarField/Star" + i + "/Starbg").enabled = false;
		}

		GameOverWindow over = Add<GameOverWindow>(panel, "GameOverWindow");
		over.gameObject.SetActive(false);
		Button(panel, "GameOverWindow/Retry Button", over.gotoReplayStage);
		Button(panel, "GameOverWindow/Menu Button", over.gotoStartStage);
		GameObject label = Node(panel, "GameOverWindow/GameOverLabel", typeof(GameOverLabel));
		label.AddComponent<TweenAlpha>().enabled = false;
		label.AddComponent<TweenPosition>().enabled = false;
		foreach (string n in new[] { "line", "ase1", "ase2", "zannen", "timeup" }) Node(label, n);

		MasterController master = Add<MasterController>(null, "MasterController");
		TimerController timer = Add<TimerController>(null, "TimerController");
		timer.startTime = startTime;
		// The master method is called by name, so renaming gameOverTime breaks this silently.
		timer.onEnd.Add(new MyDelegate { target = master, methodName = "gameOverTime" });
		return ui;
	}

	/// <summary>The stage's controller on the object tagged GameController, and its World.</summary>
	public static T Controller<T>(out GameObject world) where T : Component
	{
		world = Node(null, "World");
		GameObject gc = Node(null, "GameController");
		// Looked up by this tag.
		gc.tag = "GameController";
		return gc.AddComponent<T>();
	}

	public static GameObject Tagged(GameObject parent, string path, string tag, params Type[] components)
	{
		GameObject o = Node(parent, path, components);
		o.tag = tag;
		return o;
	}

	/// <summary>Stage 3-2: the weapons crew loads the missile the pilot asks for.</summary>
	public static void Stage3_2()
	{
		GameObject ui = StageUI(60), world;
		GameController_3_2 gc = Controller<GameController_3_2>(out world);
		foreach (string n in new[] { "3-2_missile_want", "3-2_missile_touch", "3-2_missile_lift" }) Node(world, n, typeof(Animator), typeof(Missile_3_2));
		foreach (string n in new[] { "3-2_human_left", "3-2_human_right", "3-2_human_back" }) Node(world, n, typeof(Animator), typeof(Human_3_2));
		Node(world, "3-2_fukidashi");
		gc.world = world;
		gc.scrollBar = Node(ui, "ScrollBar", typeof(UISlider));
		// Tagged Player so FindWithTag("Player") returns it.
		Tagged(world, "Player", "Player", typeof(PlayerManager_3_2));
	}

	/// <summary>Registers the prefabs and the stage scenes of the example.</summary>
	public static void Register()
	{
		Prefabs();
		// The scene is registered under this name for loading.
		Host.Scene("stage3_2", Stage3_2);
	}
}
