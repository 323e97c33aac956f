// Stand-in for UnityEngine's engine services: Application (scene loads through Host), Time, Input (set by Host),
// Screen, Debug (written to Player.log under persistentDataPath, as the Unity player does), PlayerPrefs (kept in a
// file), Resources (JSON for ScriptableObjects, prefabs registered by Host), WWW on a local file, coroutine yields.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public enum KeyCode { None, Escape }

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute { public RequireComponent(Type type) { } }

	public static class Application
	{
		public static int targetFrameRate;
		public static string loadedLevelName { get; internal set; } = string.Empty;
		public static string persistentDataPath { get; internal set; } = Path.Combine(AppContext.BaseDirectory, "persistentData");
		public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }
		public static void LoadLevel(string name) { Host.LoadLevel(name, false); }
		public static void LoadLevelAdditive(string name) { Host.LoadLevel(name, true); }
		// the browser is the host's: the address is printed
		public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
	}

	public static class Time
	{
		public static float timeScale = 1f;
		public static float time { get; internal set; }
		public static int frameCount { get; internal set; }
		/// <summary>
		/// Each frame counts as a fixed sixtieth of a second times timeScale, unlike Unity, where
		/// deltaTime is the measured length of the last frame.
		/// </summary>
		public static float deltaTime { get { return timeScale / 60f; } }
		public static float fixedDeltaTime = 0.02f;
	}

	public static class Input
	{
		internal static bool down, up, held, pendingDown, pendingUp;
		internal static KeyCode key, pendingKey;
		internal static float scroll, pendingScroll;
		public static Vector3 mousePosition { get; internal set; }
		/// <summary>
		/// Only the left button (0) is modelled, unlike Unity, which also reports buttons 1 and 2.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetKey(KeyCode k) { return k != KeyCode.None && key == k; }
		public static float GetAxis(string axisName) { return axisName == "Mouse ScrollWheel" ? scroll : 0f; }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class Screen
	{
		/// <summary>
		/// These are settable fields with fixed start values, unlike Unity, where they are
		/// read-only and follow the actual screen.
		/// </summary>
		public static int width = 1136, height = 640;
		public static int sleepTimeout = SleepTimeout.SystemSetting;
	}

	public class AsyncOperation
	{
		public float progress;
		public bool allowSceneActivation;
	}

	public static class Debug
	{
		static StreamWriter log;
		static void write(string kind, object message)
		{
			if (log == null)
			{
				Directory.CreateDirectory(Application.persistentDataPath);
				log = new StreamWriter(Path.Combine(Application.persistentDataPath, "Player.log"), false) { AutoFlush = true };
			}
			log.WriteLine(kind + message);
		}
		public static void Log(object message) { write(string.Empty, message); }
		public static void LogWarning(object message) { write("Warning: ", message); }
		public static void LogError(object message) { write("Error: ", message); }
		public static void LogException(Exception exception) { write("Exception: ", exception); }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, JsonElement> values;
		static string file { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }
		static Dictionary<string, JsonElement> prefs()
		{
			if (values == null)
				values = File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(file)) : new Dictionary<string, JsonElement>();
			return values;
		}
		// the next access reads the file again, as after a restart of the game
		internal static void Reload() { values = null; }
		internal static void DeleteFile() { values = null; if (File.Exists(file)) File.Delete(file); }
		static void set(string key, object value) { prefs()[key] = JsonSerializer.SerializeToElement(value); }
		public static void SetInt(string key, int value) { set(key, value); }
		public static void SetFloat(string key, float value) { set(key, value); }
		public static int GetInt(string key, int defaultValue = 0) { JsonElement e; return prefs().TryGetValue(key, out e) ? e.GetInt32() : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0f) { JsonElement e; return prefs().TryGetValue(key, out e) ? e.GetSingle() : defaultValue; }
		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(file, JsonSerializer.Serialize(prefs()));
		}
	}

	public static class Resources
	{
		internal static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
		static readonly JsonSerializerOptions json = new JsonSerializerOptions { IncludeFields = true };

		public static Object Load(string path) { return Load<Object>(path); }
		/// <summary>
		/// Only ScriptableObjects read from JSON and objects already in the loaded table are found,
		/// unlike Unity, which loads any asset type from a Resources folder.
		/// </summary>
		public static T Load<T>(string path) where T : Object
		{
			Object found;
			if (!loaded.TryGetValue(path, out found) && typeof(ScriptableObject).IsAssignableFrom(typeof(T)))
			{
				string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
				if (File.Exists(file))
				{
					found = (Object)JsonSerializer.Deserialize(File.ReadAllText(file), typeof(T), json);
					found.name = Path.GetFileName(path);
					loaded[path] = found;
				}
			}
			return found as T;
		}
	}

	public class ScriptableObject : Object { }

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class Coroutine : YieldInstruction
	{
		internal bool done;
	}

	// reads a local file at once; a yield on it goes on in the next frame
	public class WWW
	{
		public readonly byte[] bytes;
		public WWW(string url)
		{
			string path = url.StartsWith("file://") ? url.Substring(7) : url;
			bytes = File.Exists(path) ? File.ReadAllBytes(path) : new byte[0];
		}
	}
}
