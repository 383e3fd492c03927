// Stand-in for the Unity engine, not the engine itself: only the members these scripts call, and a
// frame loop (Engine) that plays them as the engine would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.UI { }

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static void Destroy(Object o)
		{
			// In this stub Destroy removes the object or component at once, so Find and
			// GetComponent stop seeing it within the same call. Unity waits until the end of the
			// frame.
			o.destroyed = true;
			if (o is Component c)
				c.gameObject.comps.Remove(c);
			else
				GameObject.all.Remove((GameObject)o);
		}
		public static void DontDestroyOnLoad(Object o) { ((GameObject)o).kept = true; }
	}

	public class GameObject : Object
	{
		internal static List<GameObject> all = new List<GameObject>();
		internal List<Component> comps = new List<Component>();
		internal bool kept;
		public Transform transform = new Transform();

		public GameObject(string name)
		{
			this.name = name;
			transform.gameObject = this;
			all.Add(this);
		}
		public static GameObject Find(string name) { return all.Find(g => g.name == name); }
		public T GetComponent<T>() { return comps.OfType<T>().FirstOrDefault(); }

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			comps.Add(c);
			if (c is MonoBehaviour b) {
				Engine.fresh.Add(b);
				b.Call("Awake");
			}
			return c;
		}

		// Calls the method by name, private or not, on every live behaviour of this object.
		public void SendMessage(string method)
		{
			// With no receiving method this stub does nothing, whereas Unity's SendMessage with
			// its default options logs an error.
			foreach (var b in comps.OfType<MonoBehaviour>().ToArray())
				if (b.alive)
					b.Call(method);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component { }

	public class MonoBehaviour : Behaviour
	{
		List<IEnumerator> routines = new List<IEnumerator>();
		internal bool alive { get { return !destroyed && !gameObject.destroyed; } }

		internal void Call(string method)
		{
			var m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null)
				m.Invoke(this, null);
		}

		public void StartCoroutine(IEnumerator routine)
		{
			if (routine.MoveNext())
				routines.Add(routine);
		}

		internal void Resume()
		{
			foreach (var r in routines.ToArray())
				if (!(r.Current is WaitForSeconds w && Time.time < w.until) && !r.MoveNext())
					routines.Remove(r);
		}
	}

	public class WaitForSeconds
	{
		internal float until;
		public WaitForSeconds(float seconds) { until = Time.time + seconds; }
	}

	public class Transform : Component
	{
		public Vector3 position, eulerAngles, localScale = new Vector3(1, 1, 1);
		/// <summary>
		/// Angles here are summed without wrapping, so -5 stays -5, while Unity's eulerAngles reads
		/// back between 0 and 360.
		/// </summary>
		public void Rotate(Vector3 angles) { eulerAngles = eulerAngles + angles; }
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
		public override string ToString() { return FormattableString.Invariant($"({x:0.##}, {y:0.##}, {z:0.##})"); }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public override string ToString() { return FormattableString.Invariant($"RGBA({r:0.###}, {g:0.###}, {b:0.###}, {a:0.###})"); }
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Renderer : Component { public int sortingOrder; }
	public class BoxCollider : Component { }

	public class RequireComponent : Attribute
	{
		public RequireComponent(Type type) { }
	}

	public class Camera : Behaviour
	{
		/// <summary>
		/// This stub returns the first Camera in creation order, whereas Unity's Camera.main looks
		/// for a camera tagged MainCamera.
		/// </summary>
		public static Camera main { get { return GameObject.all.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null); } }

		// Orthographic, ten units high on a 640 x 960 portrait screen.
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			return transform.position + new Vector3((p.x - 320) / 96, (p.y - 480) / 96, p.z);
		}
	}

	public enum KeyCode { Escape }
	public enum ScreenOrientation { AutoRotation, Portrait }

	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool GetKey(KeyCode key) { return Engine.Keys.Contains(key); }
	}

	public static class Cursor { public static bool visible = true; }

	public static class Screen
	{
		public static bool fullScreen = true;
		public static ScreenOrientation orientation;
	}

	public static class Random
	{
		static System.Random random = new System.Random();
		public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
		public static int Range(int min, int max) { return random.Next(min, max); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Time
	{
		public static float time, deltaTime;
	}

	public static class Application
	{
		public static int loadedLevel;

		// Levels 1, 3 and 5 hold no scripts of this code, so loading one only records it.
		public static void LoadLevel(int index)
		{
			loadedLevel = index;
			foreach (var g in GameObject.all.ToArray())
				if (!g.kept)
					Object.Destroy(g);
		}
	}

	// The engine's side: frames at a fixed step, pointer and keys, and a clean scene between tests.
	public static class Engine
	{
		public const float Step = 1 / 60f;
		public static readonly HashSet<KeyCode> Keys = new HashSet<KeyCode>();
		internal static List<MonoBehaviour> fresh = new List<MonoBehaviour>();

		public static void Frame()
		{
			Time.deltaTime = Step;
			Time.time += Step;
			var starting = fresh.ToArray();
			fresh.Clear();
			foreach (var b in starting)
				if (b.alive)
					b.Call("Start");
			var live = GameObject.all.SelectMany(g => g.comps).OfType<MonoBehaviour>().Where(b => !fresh.Contains(b)).ToArray();
			foreach (var b in live)
				if (b.alive)
					b.Call("Update");
			foreach (var b in live)
				if (b.alive)
					b.Resume();
		}

		public static void Run(float seconds)
		{
			for (int i = 0; i < Math.Round(seconds / Step); i++)
				Frame();
		}

		// A pointer's press (OnMouseDown), drag (OnMouseDrag) or release (OnMouseUp) on a named object.
		public static void Mouse(string name, string message, float x = 320, float y = 480)
		{
			Input.mousePosition = new Vector3(x, y);
			GameObject.Find(name).SendMessage(message);
		}

		public static void Tap(string name)
		{
			Mouse(name, "OnMouseDown");
			Mouse(name, "OnMouseUp");
		}

		public static void Reset()
		{
			GameObject.all.Clear();
			fresh.Clear();
			Keys.Clear();
			Time.time = 0;
			Application.loadedLevel = 0;
			Cursor.visible = Screen.fullScreen = true;
			Screen.orientation = ScreenOrientation.AutoRotation;
		}
	}
}
