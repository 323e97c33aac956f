/*
 * Builds the my-job diagnosis screen in code and checks how it behaves, along with its share
 * action and the once-a-day rules of MyJobCalc. The constructor registers Screen under the name
 * "myjob". Each screen test then loads that scene, advances frames with Host.Run and clicks with
 * Host.Click, and checks which objects are active, which clips play and what SaveData holds. The
 * opening's steps are driven by sending the result object its step messages by name, in order. The
 * calc tests call MyJobCalc.calc directly and read back the saved job number, date and five
 * parameters.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Scenes;
using Object = UnityEngine.Object;

/// <summary>The my-job diagnosis screen (MyJob, MyJobResult, Graph, RelatedJobList, JobLinkBtn), its share, and MyJobCalc's rules.</summary>
public class MyJobTests : GameTest
{
	/// <summary>
	/// Today's date as a yyyyMMdd integer, the same form the tests save and read as the last
	/// diagnosis date. Subtracting one always gives a value different from today, which is all the
	/// calc test needs to force a new run.
	/// </summary>
	static readonly int today = int.Parse(DateTime.Today.ToString("yyyyMMdd"));

	/// <summary>
	/// Registers the builder, so every Application.LoadLevel("myjob") in these tests rebuilds the
	/// screen from scratch.
	/// </summary>
	public MyJobTests() { Host.Scene("myjob", Screen); }

	/// <summary>The diagnosis screen: the result layer first (its Start loads the tables that MyJob's Start reads), then MyJob and the start layer.</summary>
	internal static void Screen()
	{
		Common();
		// One call creates both the shared "UI Root" and its "Result" child; the Res helper reads
		// paths under "UI Root/Result".
		GameObject ui = Node(null, "UI Root"), r = Node(ui, "Result");
		MyJobResult res = r.AddComponent<MyJobResult>();
		res.m_anim01 = Node(r, "Anim01");
		res.m_rayLayer = Node(r, "Ray", typeof(UISprite), typeof(TweenAlpha));
		res.m_opBG = Node(r, "OpBG", typeof(UISprite));
		res.m_starLayer = Node(r, "Stars");
		// The star starts at (40, 30). The first test expects it back at exactly this position 60
		// frames after the opening shows the stars.
		Tagged(res.m_starLayer, "Star", "star", typeof(UISprite)).transform.localPosition = new Vector3(40, 30);
		res.card = Node(r, "Card", typeof(UITexture));
		res.text = Node(r, "Card/Text", typeof(UITexture));
		Graph g = Add<Graph>(r, "Graph");
		// Five graph points and five dots, one for each of the five parameters that
		// SaveData.loadMyJobParam returns.
		g.m_points = new float[5];
		g.m_dot = Enumerable.Range(0, 5).Select(i => Node(r, "Graph/Dot" + i)).ToArray();
		res.m_graph = g.gameObject;
		// Three backgrounds, Bg1 to Bg3. A first-visit result shows only Bg1, and a result
		// revisited on the same day shows Bg3.
		res.m_bgList = Enumerable.Range(1, 3).Select(i => Node(r, "Bg" + i)).ToArray();
		res.m_text01 = Node(r, "Text01");
		res.m_twitterBtn = Node(r, "Twitter");
		res.m_facebookBtn = Node(r, "Facebook");
		res.m_shareBtn = Button(r, "Share", res.share);
		Button(r, "List", res.showJobList);
		Button(r, "Top", res.gotoTop);
		// The list carries a panel plus scale and alpha tweens. The close check relies on it
		// staying active until its hide tween has run.
		GameObject list = res.m_JobList = Node(ui, "JobList", typeof(UIPanel), typeof(TweenScale), typeof(TweenAlpha));
		// Node(null, "JobItem/Name") creates a JobItem root with a Name child, and the lambda
		// returns that root. RelatedJobList clones it into the list as "JobItem(Clone)", which is
		// the name the first test searches for.
		list.AddComponent<RelatedJobList>().JobItem = Host.Asset(() =>
		{
			GameObject o = Node(null, "JobItem/Name").transform.parent.gameObject;
			Node(o, "Photo", typeof(UITexture));
			Node(o, "Name2", typeof(UILabel));
			Node(o, "Detail", typeof(UILabel));
			Node(o, "LinkBtn", typeof(JobLinkBtn));
			Node(o, "Mark", typeof(UISprite));
			return o;
		});
		Node(list, "Base", typeof(UISprite), typeof(TweenAlpha));
		Button(list, "Close", res.hideJobList);
		// MyJob gets the result layer, the list and the start layer, and toggles between them. The
		// Go button below is its only way from the start layer to the result.
		MyJob job = Add<MyJob>(null, "MyJob");
		job.m_resultLayer = r;
		job.m_JobList = list;
		job.m_startLayer = Node(ui, "Start");
		Button(job.m_startLayer, "Go", job.showResult);
	}

	/// <summary>
	/// Searches every AudioSource in the scene, so a clip counts as playing whichever manager owns
	/// its source.
	/// </summary>
	static bool Playing(string clip) { return Object.FindObjectsOfType(typeof(AudioSource)).Cast<AudioSource>().Any(s => s.isPlaying && s.clip.name == clip); }
	static string Label(Transform item, string name) { return item.Find(name).GetComponent<UILabel>().text; }
	static GameObject Res(string path) { return Obj("UI Root/Result/" + path); }

	[Fact]
	public void FirstVisitShowsStartThenRevealsTheJobGraphAndRelatedJobs()
	{
		Application.LoadLevel("myjob");
		Host.Run(1);
		GameObject result = Obj("UI Root/Result"), list = Obj("UI Root/JobList");
		Assert.True(Obj("UI Root/Start").activeSelf);
		// One frame in, only the start layer is up and the attention flag is still unset. It
		// becomes true within the next 20 frames.
		Assert.False(result.activeSelf || list.activeSelf || SaveData.loadShindanAttentionFlag());
		Host.Run(20);
		Assert.True(SaveData.loadShindanAttentionFlag());

		Host.Click(Obj("UI Root/Start/Go"));
		Assert.True(result.activeSelf && Playing("se_myjob_op"));
		Assert.False(Obj("UI Root/Start").activeSelf || Res("Card").activeSelf || Res("Stars").activeSelf);
		// Each opening step runs only when its message arrives. After the first one, the card, the
		// ray and the star sprite show and Anim01 hides.
		result.SendMessage("onEndOpening01");
		Assert.True(Res("Card").activeSelf && Res("Ray").activeSelf && Res("Stars/Star").GetComponent<UISprite>().enabled);
		Assert.False(Res("Anim01").activeSelf);
		Host.Run(60);
		Assert.Equal(new Vector3(40, 30), Res("Stars/Star").transform.localPosition);
		result.SendMessage("onEndOpeningForKira");
		Assert.True(Playing("se_kira"));
		result.SendMessage("onEndOpening02");
		result.SendMessage("onEndOpening03");
		Assert.False(Res("Ray").activeSelf);
		Host.Run(40);
		// After the third step and 40 frames, the opening background has faded to alpha 0. The
		// fourth step then deactivates it and starts the menu music.
		Assert.Equal(0f, Res("OpBG").GetComponent<UISprite>().alpha);
		result.SendMessage("onEndOpening04");
		Assert.False(Res("OpBG").activeSelf);
		Assert.True(Res("Text01").activeSelf && Playing("menuBGM"));
		float[] param = SaveData.loadMyJobParam();
		Assert.Equal(param, Res("Graph").GetComponent<Graph>().m_points);
		Host.Run(120);
		// After 120 frames the first dot sits at the first parameter times 125, to two decimal
		// places. For example, a parameter of 0.96 puts Dot0 at y = 120.
		Assert.Equal(param[0] * 125, Res("Graph/Dot0").transform.localPosition.y, 2);
		Assert.Equal(new[] { true, false, false }, new[] { 1, 2, 3 }.Select(i => Res("Bg" + i).activeSelf));

		Host.Click(Res("List"));
		Host.Run(80);
		// The list's base fades in to alpha 0.5, not 1.
		Assert.Equal(0.5f, Obj("UI Root/JobList/Base").GetComponent<UISprite>().alpha);
		// Only direct children named "JobItem(Clone)" count, so the Base and Close nodes under the
		// list are excluded.
		Transform[] items = list.transform.Cast<Transform>().Where(t => t.name == "JobItem(Clone)").ToArray();
		Assert.Equal("普通科 特科 機甲科", string.Join(" ", items.Select(t => Label(t, "Name2"))));
		Assert.Equal("99式自走155mmりゅう弾砲などで遠くの目標をねらう。さすがの命中力！", Label(items[1], "Detail"));
		Assert.All(items, t => Assert.Equal("joblist_mark_unit1", t.Find("Mark").GetComponent<UISprite>().spriteName));
		Assert.False(items[0].Find("Name").gameObject.activeSelf);
		// The three related jobs are laid out 370 apart, centred on x = 0.
		Assert.Equal(new[] { -370f, 0, 370 }, items.Select(t => t.localPosition.x));
		// The link button opens a confirmation alert, and only its OK button prints the OpenURL
		// line that Output captures.
		string printed = Output(() =>
		{
			Host.Click(items[1].Find("LinkBtn").gameObject);
			Host.Click(Obj("AlertLink(Clone)/UI Root/OK Button"));
		});
		Assert.Equal("OpenURL https://jobs.example/ground/03", printed.Trim());
		Host.Click(Obj("UI Root/JobList/Close"));
		// Close starts the hide tween but leaves the list active. The list deactivates within 70
		// frames.
		Assert.True(list.activeSelf);
		Assert.True(Host.RunUntil(() => !list.activeSelf, 70));
	}

	[Fact]
	public void NextDayRevealsTheNewJobThenTheSameDayShowsItFixed()
	{
		// With the attention flag already set and stage 4-6 cleared at grade 2, but no diagnosis
		// date saved, loading the scene runs the diagnosis and saves job 21.
		SaveData.saveShindanAttentionFlag(true);
		SaveData.saveStageInfo(new StageInfo { storyNo = 4, stageNo = 6, clearCount = 1, grade = 2 });
		Application.LoadLevel("myjob");
		Host.Run(1);
		// With the attention flag set, the start layer never shows, and the result opens on its
		// own within 20 frames.
		Assert.False(Obj("UI Root/Result").activeSelf || Obj("UI Root/Start").activeSelf);
		Host.Run(20);
		Assert.True(Obj("UI Root/Result").activeSelf && Playing("se_myjob_op"));
		Assert.Equal(21, SaveData.loadMyJobNo());

		// A second load on the same day skips the opening and shows the finished card, text and
		// Bg3, with the card placed at (-337, 53).
		Application.LoadLevel("myjob");
		Host.Run(1);
		Assert.True(Res("Card").activeSelf && Res("Text01").activeSelf && Res("Bg3").activeSelf && Playing("menuBGM"));
		Assert.False(Res("Anim01").activeSelf || Res("OpBG").activeSelf || Res("Bg1").activeSelf);
		Assert.Equal(new Vector3(-337, 53), Res("Card").transform.localPosition);
		Host.Run(20);
		Assert.Equal(SaveData.loadMyJobParam(), Res("Graph").GetComponent<Graph>().m_points);
		Host.Click(Res("Top"));
		Host.Run(20);
		Assert.Equal("top", Application.loadedLevelName);
	}

	[Fact]
	public void ShareCopiesTheImageOnceAndSharesTweetPageAndFile()
	{
		SaveData.saveShindanAttentionFlag(true);
		SaveData.saveMyJobNo(21);
		// Saving job 21 with today's date keeps the scene load from picking a new job, so the
		// share text and file name stay fixed at 21.
		SaveData.saveMyJobLastDate(today);
		string file = AndroidLib.getShareImageDir() + "/share21.jpg";
		List<string> made = new List<string>();
		// Walks up from the share directory and collects each level that does not exist yet,
		// deepest first. The finally block deletes them in that order, so each parent is empty
		// when its turn comes and only directories made here are removed.
		for (string dir = AndroidLib.getShareImageDir(); !Directory.Exists(dir); dir = Path.GetDirectoryName(dir)) made.Add(dir);
		Directory.CreateDirectory(AndroidLib.getShareImageDir());
		// Any existing share image is kept in memory and then deleted, so the first share has to
		// copy the file itself; the finally block restores it.
		byte[] before = File.Exists(file) ? File.ReadAllBytes(file) : null;
		File.Delete(file);
		try
		{
			Application.LoadLevel("myjob");
			Host.Run(1);
			// One share is a click plus two frames, and its result is the trimmed console output.
			Func<string> share = () => Output(() => { Host.Click(Res("Share")); Host.Run(2); }).Trim();
			string shared = "example.app.jcollection.MainActivity.m.share(マイ職業は「ペトリオット」！ #自衛隊, http://share.example/share/04_06_share.html, file://" + file + ")";
			Assert.Equal(shared, share());
			// The first share copies the bundled image for job 21 into the share directory, byte
			// for byte.
			Assert.Equal(File.ReadAllBytes(Application.streamingAssetsPath + "/MyJob/share/share21.jpg"), File.ReadAllBytes(file));
			// Overwriting the file with a single byte shows that a second share reuses the
			// existing file and does not copy the image again.
			File.WriteAllBytes(file, new byte[1]);
			Assert.Equal(shared, share());
			Assert.Single(File.ReadAllBytes(file));
		}
		finally
		{
			File.Delete(file);
			if (before != null) File.WriteAllBytes(file, before);
			made.ForEach(dir => Directory.Delete(dir));
		}
	}

	[Fact]
	public void CalcRunsOnceADayAndSavesFiveParameters()
	{
		// On fresh save data, calc runs and returns true. It saves one parameter in [0.95, 1],
		// four in [0.5, 0.95) and today's date.
		Assert.True(MyJobCalc.calc());
		float[] param = SaveData.loadMyJobParam();
		Assert.Equal(1, param.Count(v => v >= 0.95f && v <= 1));
		Assert.Equal(4, param.Count(v => v >= 0.5f && v < 0.95f));
		Assert.Equal(today, SaveData.loadMyJobLastDate());
		SaveData.saveMyJobNo(7);
		// A second call on the same day returns false and leaves the saved number (7 here) and the
		// parameters untouched.
		Assert.False(MyJobCalc.calc());
		Assert.Equal(7, SaveData.loadMyJobNo());
		Assert.Equal(param, SaveData.loadMyJobParam());
		// Moving the last date back a day makes calc run again. With no stage records it picks job
		// 1 and saves new parameters.
		SaveData.saveMyJobLastDate(today - 1);
		Assert.True(MyJobCalc.calc());
		Assert.Equal(1, SaveData.loadMyJobNo());
		Assert.NotEqual(param, SaveData.loadMyJobParam());
	}

	// stages as story, stage, grade, clears; the jobs picked over 40 days, never the last one again when there is a choice
	[Theory]
	[InlineData("", "1")]
	[InlineData("1131 2212", "1 7")]
	[InlineData("1131 1231 1331 1431 1531 2122", "1 2 3 4 5")]
	[InlineData("2333 4632 1131 1231 3531 1321 4121", "1 2 8 15 21")]
	public void CalcPicksFromTheBestGradedStages(string stages, string jobs)
	{
		// Each token is four digits read as story, stage, grade and clears. For example, "2212"
		// saves stage 2-2 with grade 1 and two clears.
		foreach (string s in stages.Split(' ', StringSplitOptions.RemoveEmptyEntries))
			SaveData.saveStageInfo(new StageInfo { storyNo = s[0] - '0', stageNo = s[1] - '0', grade = s[2] - '0', clearCount = s[3] - '0' });
		var seen = new SortedSet<int>();
		for (int day = 0, last = 0; day < 40; day++)
		{
			// Resetting the last date to 0 makes every one of the 40 calls count as a new day.
			SaveData.saveMyJobLastDate(0);
			Assert.True(MyJobCalc.calc());
			int no = SaveData.loadMyJobNo();
			// When more than one job is expected, two consecutive picks must differ. last starts
			// at 0, so the first pick is compared with no job.
			if (jobs.Contains(' ')) Assert.NotEqual(last, no);
			seen.Add(last = no);
		}
		// The SortedSet joins the picked numbers in ascending order, so the picks must cover
		// exactly the expected set, e.g. "1 7" for the two-stage case.
		Assert.Equal(jobs, string.Join(" ", seen));
	}
}
