// Stand-in for UnityEngine's built-in components and assets. Animator keeps its parameters and speed (no clips
// play: the host delivers animation events); Rigidbody2D keeps its velocity and moves its object by it (no other
// physics: the host delivers contacts); AudioSource keeps its clip and plays it for the clip's length (no sound);
// renderers, joints, materials and GL keep what they are given and draw nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class RuntimeAnimatorController : Object { }

	public class Animator : Behaviour
	{
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		public float speed = 1f;
		public RuntimeAnimatorController runtimeAnimatorController;
		public void SetInteger(string name, int value) { parameters[name] = value; }
		public int GetInteger(string name) { object v; return parameters.TryGetValue(name, out v) ? (int)v : 0; }
		/// <summary>
		/// A trigger is stored as true and never cleared, so GetBool keeps returning true; in Unity
		/// a transition consumes the trigger.
		/// </summary>
		public void SetTrigger(string name) { parameters[name] = true; }
		public bool GetBool(string name) { object v; return parameters.TryGetValue(name, out v) && (bool)v; }
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float mass = 1f;
		public bool isKinematic;
		bool sleeping;
		public void AddForce(Vector2 force) { velocity += force / mass * Time.fixedDeltaTime; sleeping = false; }
		public void Sleep() { sleeping = true; }
		public void WakeUp() { sleeping = false; }
		/// <summary>
		/// Moves by velocity in Update with no gravity, drag or collisions, while Unity's
		/// Rigidbody2D moves in its physics step and falls under gravity by default.
		/// </summary>
		void Update() { if (!sleeping && !isKinematic) transform.position += (Vector3)velocity * Time.deltaTime; }
	}

	public class Rigidbody : Component
	{
		public float drag, mass = 1f;
		public bool isKinematic;
	}

	public struct SoftJointLimit { public float limit; }
	public class Joint : Component { public Rigidbody connectedBody; }
	public class CharacterJoint : Joint
	{
		public Vector3 swingAxis;
		public SoftJointLimit lowTwistLimit, highTwistLimit, swing1Limit;
	}

	public class Collider2D : Behaviour { }
	public class BoxCollider2D : Collider2D { }
	public class Collider : Component { }
	public class BoxCollider : Collider { }
	public class CapsuleCollider : Collider { }
	public class MeshCollider : Collider { }
	public class SphereCollider : Collider { public float radius; }

	public class Collision2D
	{
		public Collision2D(GameObject other) { gameObject = other; }
		public GameObject gameObject { get; }
	}

	public class AudioClip : Object
	{
		public float length { get; private set; }
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	public class AudioListener : Behaviour { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		float playedTime;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = clip != null; playedTime = 0; }
		public void Stop() { isPlaying = false; }
		void Update()
		{
			playedTime += Time.deltaTime;
			if (isPlaying && !loop && playedTime >= clip.length) isPlaying = false;
		}
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public static Camera main { get { GameObject o = GameObject.FindWithTag("MainCamera"); return o ? o.GetComponent<Camera>() : null; } }
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			// Treats the camera as orthographic and unrotated; Unity also applies the camera's
			// rotation and, for a perspective camera, its projection.
			float h = orthographicSize, w = h * Screen.width / Screen.height;
			return transform.position + new Vector3((p.x / Screen.width * 2 - 1) * w, (p.y / Screen.height * 2 - 1) * h, p.z);
		}
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class LineRenderer : Renderer
	{
		public Vector3[] positions = new Vector3[0];
		public float startWidth, endWidth;
		public void SetVertexCount(int count) { Array.Resize(ref positions, count); }
		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
		public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
	}

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		Color32[] pixels;
		public Texture2D(int width, int height) { this.width = width; this.height = height; pixels = new Color32[width * height]; }
		public Color32[] GetPixels32() { return (Color32[])pixels.Clone(); }
		public void SetPixels32(Color32[] colors) { pixels = (Color32[])colors.Clone(); }
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public Rect textureRect { get { return rect; } }
		public Bounds bounds { get; private set; }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
		{
			var size = new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0);
			var center = new Vector3((0.5f - pivot.x) * size.x, (0.5f - pivot.y) * size.y, 0);
			return new Sprite { texture = texture, rect = rect, bounds = new Bounds(center, size) };
		}
	}

	public class Shader : Object { }
	public class Mesh : Object { }

	public class Material : Object
	{
		public Material(string contents) { shader = new Shader { name = contents }; }
		public Shader shader { get; private set; }
		public bool SetPass(int pass) { return true; }
	}

	public static class GL
	{
		public const int TRIANGLES = 4, LINES = 1;
		public static void PushMatrix() { }
		public static void PopMatrix() { }
		public static void MultMatrix(Matrix4x4 m) { }
		public static void Begin(int mode) { }
		public static void End() { }
		public static void Color(Color c) { }
		public static void Vertex(Vector3 v) { }
	}

	public sealed class GUILayoutOption { }

	// a button is clicked when the host has armed its label (Host.ClickGUI); nothing is drawn
	public static class GUI
	{
		public static bool Button(Rect position, string text) { return Host.GuiButton(text); }
	}

	public static class GUILayout
	{
		public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
		public static bool Button(string text, params GUILayoutOption[] options) { return Host.GuiButton(text); }
		public static void Box(string text, params GUILayoutOption[] options) { }
		public static void BeginVertical(params GUILayoutOption[] options) { }
		public static void EndVertical() { }
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
	}

	// the Android device is the host's: a call on a Java object prints what it receives
	public class AndroidJavaObject : IDisposable
	{
		protected readonly string className;
		public AndroidJavaObject(string className) { this.className = className; }
		public void Call(string methodName, params object[] args) { Console.WriteLine(className + "." + methodName + "(" + string.Join(", ", args) + ")"); }
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
		/// <summary>
		/// Any T other than AndroidJavaObject throws InvalidCastException here, while Unity returns
		/// the static field's value of that type.
		/// </summary>
		public T GetStatic<T>(string fieldName) { return (T)(object)new AndroidJavaObject(className + "." + fieldName); }
	}
}
