// Stand-in for the Unity player's own loop: the part of Unity that runs the scripts. It keeps the scene's
// objects, loads scenes through builders registered by name (scenes themselves are Unity data and are not
// written), runs frames (Awake, Start, Update, coroutines, Invoke, LateUpdate, OnGUI, OnRenderObject, delayed
// Destroy), sets the mouse and keys for the next frame, clicks NGUI objects and GUI buttons, and resets all
// between runs. Physics contacts and animation events are delivered by the caller with SendMessage.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Host
{
	internal static readonly List<GameObject> objects = new List<GameObject>();
	static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
	static readonly List<Routine> routines = new List<Routine>();
	static readonly List<Timed> invokes = new List<Timed>(), destroys = new List<Timed>();
	static readonly List<KeyValuePair<string, bool>> pendingLoads = new List<KeyValuePair<string, bool>>();
	static readonly Dictionary<string, MethodInfo[]> methods = new Dictionary<string, MethodInfo[]>();
	internal static bool makingAsset;
	static bool building, inFrame;
	static string guiClick;

	/// <summary>Every scene loaded, additive ones too, in order.</summary>
	public static readonly List<string> loadedLevels = new List<string>();
	/// <summary>Exceptions thrown by scripts: Unity logs them and goes on, and so does the host.</summary>
	public static readonly List<Exception> exceptions = new List<Exception>();

	sealed class Routine { public MonoBehaviour owner; public Stack<IEnumerator> stack = new Stack<IEnumerator>(); public object wait; public float until; public int frame; public Coroutine handle = new Coroutine(); }
	sealed class Timed { public float time; public int frame; public MonoBehaviour owner; public string method; public Object target; }

	/// <summary>Destroys everything, clears scenes, prefabs, PlayerPrefs, time, input and the random seed.</summary>
	public static void Reset()
	{
		foreach (GameObject o in objects.ToList()) DestroyNow(o);
		objects.Clear(); scenes.Clear(); routines.Clear(); invokes.Clear(); destroys.Clear(); pendingLoads.Clear();
		loadedLevels.Clear(); exceptions.Clear(); Resources.loaded.Clear();
		PlayerPrefs.DeleteFile();
		Time.time = 0; Time.frameCount = 0; Time.timeScale = 1;
		Input.pendingDown = Input.pendingUp = Input.held = false; Input.pendingKey = KeyCode.None; Input.pendingScroll = 0; Input.mousePosition = Vector3.zero;
		Application.loadedLevelName = string.Empty;
		// A fixed seed of 0 on every reset makes each run repeat the same random numbers; Unity
		// seeds its generator differently at each start.
		UnityEngine.Random.seed = 0;
		guiClick = null;
	}

	/// <summary>Registers the builder of a scene: it makes the objects the scripts look up.</summary>
	public static void Scene(string name, Action build) { scenes[name] = build; }
	/// <summary>Makes objects that stay out of the scene (a prefab): no lifecycle, not found by Find.</summary>
	public static GameObject Asset(Func<GameObject> make) { makingAsset = true; try { return make(); } finally { makingAsset = false; } }
	/// <summary>Registers a prefab that Resources.Load finds by its path.</summary>
	public static void Prefab(string path, GameObject prefab) { Resources.loaded[path] = prefab; }
	/// <summary>Sets persistentDataPath (PlayerPrefs and Player.log live there).</summary>
	public static void DataPath(string path) { Application.persistentDataPath = path; PlayerPrefs.Reload(); }
	/// <summary>Restarts the game's saved state: PlayerPrefs is read again from its file.</summary>
	public static void RestartPrefs() { PlayerPrefs.Reload(); }

	public static void MouseDown() { Input.pendingDown = true; }
	public static void MouseUp() { Input.pendingUp = true; }
	public static void MoveMouse(Vector3 position) { Input.mousePosition = position; }
	public static void Scroll(float delta) { Input.pendingScroll = delta; }
	public static void PressKey(KeyCode key) { Input.pendingKey = key; }
	/// <summary>A tap: button 0 down for a frame, then up for a frame.</summary>
	public static void Tap() { MouseDown(); Frame(); MouseUp(); Frame(); }
	/// <summary>An NGUI click on an object: OnPress(true), OnPress(false), OnClick, as NGUI's camera sends them.</summary>
	public static void Click(GameObject target)
	{
		target.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		target.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
		target.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
	}
	/// <summary>Arms a GUI/GUILayout button by its label for the next frame's OnGUI.</summary>
	public static void ClickGUI(string label) { guiClick = label; }
	internal static bool GuiButton(string label)
	{
		if (guiClick != label) return false;
		guiClick = null;
		return true;
	}
	/// <summary>Quits: OnApplicationQuit on every script.</summary>
	public static void Quit() { foreach (Component c in Components()) Call(c, "OnApplicationQuit"); }

	public static void Run(int frames) { for (int i = 0; i < frames; i++) Frame(); }
	/// <summary>Runs frames until done() holds; false when it did not within maxFrames.</summary>
	public static bool RunUntil(Func<bool> done, int maxFrames = 3600)
	{
		for (int i = 0; i < maxFrames; i++) { if (done()) return true; Frame(); }
		return done();
	}

	public static void Frame()
	{
		inFrame = true;
		Time.frameCount++;
		Time.time += Time.deltaTime;
		Input.down = Input.pendingDown; Input.up = Input.pendingUp; Input.key = Input.pendingKey; Input.scroll = Input.pendingScroll;
		if (Input.down) Input.held = true;
		if (Input.up) Input.held = false;
		Input.pendingDown = Input.pendingUp = false; Input.pendingKey = KeyCode.None; Input.pendingScroll = 0;

		// A frame calls only Start, Update, LateUpdate, OnGUI and OnRenderObject. There is no
		// FixedUpdate, physics step, OnTrigger, OnCollision, OnEnable or OnDisable call, all of
		// which Unity sends.
		foreach (Component c in Components().Where(c => !c.started)) { c.started = true; Call(c, "Start"); }
		foreach (Component c in Components()) Call(c, "Update");
		foreach (Routine r in routines.ToList()) Resume(r);
		foreach (Timed t in invokes.Where(t => t.time <= Time.time && t.frame != Time.frameCount).ToList())
		{
			invokes.Remove(t);
			if (t.owner) CallMethod(t.owner, t.method, null);
		}
		foreach (Component c in Components()) Call(c, "LateUpdate");
		foreach (Component c in Components()) Call(c, "OnGUI");
		foreach (Component c in Components()) Call(c, "OnRenderObject");
		guiClick = null;
		foreach (Timed t in destroys.Where(t => t.time <= Time.time).ToList()) { destroys.Remove(t); DestroyNow(t.target); }
		Input.down = Input.up = false; Input.key = KeyCode.None; Input.scroll = 0;
		inFrame = false;
		while (pendingLoads.Count > 0)
		{
			var load = pendingLoads[0];
			pendingLoads.RemoveAt(0);
			LoadNow(load.Key, load.Value);
		}
	}

	// ---- scenes ----

	internal static void LoadLevel(string name, bool additive)
	{
		if (inFrame) pendingLoads.Add(new KeyValuePair<string, bool>(name, additive));
		else LoadNow(name, additive);
	}

	static void LoadNow(string name, bool additive)
	{
		if (!additive)
		{
			foreach (GameObject o in objects.Where(o => !root(o).keep).ToList()) DestroyNow(o);
			routines.RemoveAll(r => !r.owner); invokes.RemoveAll(t => !t.owner); destroys.RemoveAll(t => !t.target);
			Application.loadedLevelName = name;
		}
		loadedLevels.Add(name);
		Action build;
		// A name with no builder still counts as loaded, and a non-additive load has already
		// cleared the scene; Unity logs an error and loads nothing.
		if (!scenes.TryGetValue(name, out build)) return;
		building = true;
		try { build(); } finally { building = false; }
		foreach (GameObject o in objects.ToList()) if (o.activeInHierarchy) AwakeAll(o);
	}

	static GameObject root(GameObject o) { while (o.transform.parent is not null) o = o.transform.parent.go; return o; }
	internal static void KeepOnLoad(Object target) { GameObject o = target as GameObject ?? (target as Component)?.go; if (o is not null) root(o).keep = true; }

	// ---- objects ----

	internal static IEnumerable<GameObject> Live() { return objects.Where(o => o.activeInHierarchy).ToList(); }
	static List<Component> Components()
	{
		return Live().SelectMany(o => o.components).Where(c => c.awoken && !c.destroyed && (!(c is Behaviour) || ((Behaviour)c).enabled)).ToList();
	}
	internal static IEnumerable<Object> FindObjects(Type type) { return Live().SelectMany(o => o.components).Where(c => !c.destroyed && type.IsInstanceOfType(c)).ToList(); }

	internal static void Added(Component c)
	{
		if (!c.go.asset && !building && c.go.activeInHierarchy) Awake(c);
	}
	internal static void Activated(GameObject o)
	{
		if (!o.asset && !building && o.activeInHierarchy) AwakeAll(o);
	}
	static void AwakeAll(GameObject o)
	{
		foreach (Transform t in o.transform.Tree().ToList())
			if (t.go.activeInHierarchy) foreach (Component c in t.go.components.ToList()) if (!c.awoken && !c.destroyed) Awake(c);
	}
	static void Awake(Component c) { c.awoken = true; Call(c, "Awake"); }

	internal static void Destroy(Object obj, float t)
	{
		if (!obj) return;
		// Outside a frame, a Destroy with no delay takes effect at once, while Unity always waits
		// until after the current Update loop. Inside a frame, the object lives until after
		// OnRenderObject.
		if (t > 0 || inFrame) destroys.Add(new Timed { time = Time.time + t, target = obj });
		else DestroyNow(obj);
	}
	static void DestroyNow(Object obj)
	{
		if (!obj) return;
		var o = obj as GameObject;
		if (o is null)
		{
			var c = (Component)obj;
			if (c is Transform) { DestroyNow(c.go); return; }
			if (c.awoken) Call(c, "OnDestroy");
			c.destroyed = true;
			c.go.components.Remove(c);
			return;
		}
		foreach (Transform t in o.transform.Tree().Reverse().ToList())
		{
			// Only OnDestroy is sent here; Unity first calls OnDisable on enabled behaviours.
			foreach (Component c in t.go.components.ToList()) { if (c.awoken && !(c is Transform)) Call(c, "OnDestroy"); c.destroyed = true; }
			t.go.destroyed = true;
			objects.Remove(t.go);
		}
		if (o.transform.parent is not null) o.transform.parent.children.Remove(o.transform);
	}

	// Instantiate copies the object tree and its components; references inside the copy point into the copy
	internal static Object Instantiate(Object original)
	{
		var source = original as GameObject ?? ((Component)original).go;
		var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
		GameObject copy = copyTree(source, null, map);
		copy.name = source.name + "(Clone)";
		foreach (var pair in map.ToList())
			if (pair.Key is Component && !(pair.Key is Transform)) copyFields(pair.Key, pair.Value, pair.Key.GetType(), map);
		if (!building && copy.activeInHierarchy) AwakeAll(copy);
		return original is GameObject ? copy : map[original] as Object;
	}
	static GameObject copyTree(GameObject source, Transform parent, Dictionary<object, object> map)
	{
		var o = new GameObject(source.name) { tag = source.tag, activeSelfValue = source.activeSelfValue };
		map[source] = o; map[source.transform] = o.transform;
		if (parent is not null) { o.transform.parent = parent; }
		o.transform.localPosition = source.transform.localPosition;
		o.transform.localRotation = source.transform.localRotation;
		o.transform.localScale = source.transform.localScale;
		foreach (Component c in source.components.Where(c => !(c is Transform) && !c.destroyed))
		{
			Component n = c.CloneRaw();
			n.go = o; n.awoken = n.started = false;
			o.components.Add(n);
			map[c] = n;
		}
		foreach (Transform child in source.transform.children.ToList()) copyTree(child.go, o.transform, map);
		return o;
	}
	static void copyFields(object from, object to, Type type, Dictionary<object, object> map)
	{
		// Copies every instance field, public or private, serialized or not. Unity's Instantiate
		// copies only serialized fields, so a Unity clone's other fields keep their initial
		// values.
		for (Type t = type; t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				f.SetValue(to, remap(f.GetValue(from), map));
	}
	static object remap(object value, Dictionary<object, object> map)
	{
		object mapped;
		if (value is null || value is string || value.GetType().IsPrimitive || value.GetType().IsEnum) return value;
		if (map.TryGetValue(value, out mapped)) return mapped;
		if (value is Object) return value;
		if (value is Delegate d)
			return d.Target != null && map.TryGetValue(d.Target, out mapped) ? Delegate.CreateDelegate(d.GetType(), mapped, d.Method) : d;
		if (value is Array a)
		{
			var copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
			for (int i = 0; i < a.Length; i++) copy.SetValue(remap(a.GetValue(i), map), i);
			return copy;
		}
		if (value is IDictionary dict)
		{
			var copy = (IDictionary)Activator.CreateInstance(value.GetType());
			foreach (DictionaryEntry e in dict) copy[e.Key] = remap(e.Value, map);
			return copy;
		}
		if (value is IList list)
		{
			var copy = (IList)Activator.CreateInstance(value.GetType());
			foreach (object e in list) copy.Add(remap(e, map));
			return copy;
		}
		if (value.GetType().IsClass && (value.GetType().IsDefined(typeof(SerializableAttribute), false) || value is EventDelegate))
		{
			object copy = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(value, null);
			map[value] = copy;
			copyFields(value, copy, value.GetType(), map);
			return copy;
		}
		return value;
	}

	// ---- calls ----

	static MethodInfo[] Methods(Type type, string name)
	{
		string key = type.FullName + "." + name;
		MethodInfo[] found;
		if (!methods.TryGetValue(key, out found))
		{
			found = new MethodInfo[0];
			for (Type t = type; t != null && found.Length == 0; t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(m => m.Name == name && m.GetParameters().Length <= 1).ToArray();
			methods[key] = found;
		}
		return found;
	}
	static void Call(Component c, string name) { MethodInfo m = Methods(c.GetType(), name).FirstOrDefault(x => x.GetParameters().Length == 0); if (m != null) Invoke(c, m, null); }
	static object Invoke(object target, MethodInfo m, object[] args)
	{
		try { return m.Invoke(target, args); }
		catch (TargetInvocationException e) { exceptions.Add(e.InnerException); Debug.LogException(e.InnerException); return null; }
	}
	internal static object CallMethod(Component c, string name, object value)
	{
		MethodInfo[] found = Methods(c.GetType(), name);
		MethodInfo m = found.FirstOrDefault(x => x.GetParameters().Length == (value == null ? 0 : 1)) ?? found.FirstOrDefault();
		if (m == null) return null;
		return Invoke(c, m, m.GetParameters().Length == 0 ? null : new[] { value });
	}
	internal static void SendMessage(GameObject o, string name, object value, SendMessageOptions options)
	{
		if (!o.activeInHierarchy) return;
		bool received = false;
		foreach (MonoBehaviour c in o.components.OfType<MonoBehaviour>().Where(c => !c.destroyed).ToList())
		{
			if (Methods(c.GetType(), name).Length == 0) continue;
			received = true;
			CallMethod(c, name, value);
		}
		if (!received && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + name + " has no receiver! (" + o.name + ")");
	}

	// ---- coroutines and Invoke ----

	internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine)
	{
		var r = new Routine { owner = owner, frame = Time.frameCount };
		if (routine == null) { r.handle.done = true; return r.handle; }
		r.stack.Push(routine);
		routines.Add(r);
		Step(r);
		return r.handle;
	}
	static void Resume(Routine r)
	{
		if (!r.owner || !r.owner.gameObject.activeInHierarchy) { routines.Remove(r); r.handle.done = true; return; }
		if (r.frame == Time.frameCount) return;
		if (r.wait is WaitForSeconds && Time.time < r.until) return;
		if (r.wait is Coroutine c && !c.done) return;
		// Any other yielded value resumes on the next frame, so yielding WaitForEndOfFrame would
		// wait a whole frame, where Unity resumes at the end of the same frame.
		Step(r);
	}
	static void Step(Routine r)
	{
		while (r.stack.Count > 0)
		{
			IEnumerator top = r.stack.Peek();
			bool more;
			try { more = top.MoveNext(); }
			catch (Exception e) { exceptions.Add(e); Debug.LogException(e); more = false; r.stack.Clear(); break; }
			if (!more) { r.stack.Pop(); continue; }
			if (top.Current is IEnumerator nested) { r.stack.Push(nested); continue; }
			r.wait = top.Current;
			r.frame = Time.frameCount;
			if (r.wait is WaitForSeconds w) r.until = Time.time + w.seconds;
			return;
		}
		routines.Remove(r);
		r.handle.done = true;
	}
	internal static void Schedule(MonoBehaviour owner, string method, float time)
	{
		invokes.Add(new Timed { time = Time.time + time, frame = Time.frameCount, owner = owner, method = method });
	}
}
