// Stand-in for the Unity engine: only the members that src/, the other stand-ins and the example call,
// and a small frame loop (Engine.Frame) in place of the engine's player. Nothing is rendered.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3 {
		public float x, y, z;
		public static Vector3 zero;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public override string ToString() { return string.Format("({0:0.##}, {1:0.##}, {2:0.##})", x, y, z); }
	}

	public struct Quaternion { public static Quaternion identity; }

	public struct Matrix4x4 {
		public Vector3 move, scale;
		public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s) { return new Matrix4x4 { move = pos, scale = s }; }
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public override string ToString() { return string.Format("({0:0.##}, {1:0.##}, {2:0.##}, {3:0.##})", x, y, width, height); }
	}

	public class Object {
		public string name;
		/// <summary>
		/// Unity clones the whole object and appends (Clone) to the name. This stub instead makes a
		/// bare GameObject with only the original's name and the given position, copying no
		/// components, active state or clip.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject copy = new GameObject(original.name);
			copy.transform.position = position;
			return copy;
		}
	}

	public class Transform { public Vector3 position; }
	public class Texture : Object { public int width, height; }
	public class AudioClip : Object { }
	public class GUIStyle { public string name; }
	public enum KeyCode { Escape }

	public class WaitForSeconds {
		public float seconds;
		public WaitForSeconds(float s) { seconds = s; }
	}

	public class AudioSource {
		public AudioClip clip;
		/// <summary>
		/// Only logs the clip name; unlike Unity, no sound is played.
		/// </summary>
		public void Play() { Debug.Log("Sound: " + clip.name); }
	}

	public class GameObject : Object {
		public Transform transform = new Transform();
		public AudioSource audio = new AudioSource();
		public List<MonoBehaviour> components = new List<MonoBehaviour>();
		public bool active = true;
		public GameObject(string name) { this.name = name; Engine.scene.Add(this); }
		public void SetActive(bool value) { active = value; }
		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public static GameObject Find(string name) { return Engine.scene.Find(o => o.active && o.name == name); }

		public T AddComponent<T>() where T : MonoBehaviour, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public void SendMessage(string method) {
			bool heard = false;
			foreach (MonoBehaviour c in components.ToArray())
				heard |= Engine.Call(c, method);
			if (!heard)
				Debug.Log("SendMessage " + method + " has no receiver!");
		}
	}

	public class MonoBehaviour : Object {
		public GameObject gameObject;
		internal bool started;
		public Transform transform { get { return gameObject.transform; } }
		public AudioSource audio { get { return gameObject.audio; } }
		/// <summary>
		/// Here a coroutine must yield WaitForSeconds: any other yield, such as null, fails the
		/// cast in Engine.Resume, whereas Unity accepts it. Nothing is returned, unlike Unity's
		/// Coroutine.
		/// </summary>
		public void StartCoroutine(IEnumerator routine) { Engine.Resume(routine); }
	}

	public static class Time { public static float deltaTime, timeScale = 1; }
	public static class Screen { public static int width, height; }
	public static class Debug { public static void Log(object message) { Console.WriteLine(message); } }

	public static class Random {
		static System.Random dice = new System.Random();
		public static int Range(int min, int max) { return dice.Next(min, max); }
	}

	public static class Input {
		public static KeyCode? key;
		public static bool GetKeyDown(KeyCode k) { return key == k; }
	}

	public static class GUI {
		public static Matrix4x4 matrix;
		public static Vector2? click;
		public static List<(string what, Rect rect)> drawn = new List<(string, Rect)>();

		static Rect Draw(string what, Rect r) {
			r = new Rect(r.x * matrix.scale.x + matrix.move.x, r.y * matrix.scale.y + matrix.move.y, r.width * matrix.scale.x, r.height * matrix.scale.y);
			drawn.Add((what, r));
			return r;
		}

		public static bool Button(Rect rect, string text, GUIStyle style) {
			Rect r = Draw(style.name, rect);
			if (click == null) return false;
			Vector2 c = click.Value;
			if (c.x < r.x || c.y < r.y || c.x > r.x + r.width || c.y > r.y + r.height) return false;
			click = null;
			return true;
		}

		public static void Label(Rect rect, string text, GUIStyle style) { Draw(style.name + " \"" + text + "\"", rect); }
		public static void DrawTexture(Rect rect, Texture image) { Draw(image.name, rect); }
	}

	public static class PlayerPrefs {
		public static string file = "PlayerPrefs.txt";
		public static Dictionary<string, string> all = !File.Exists(file) ? new Dictionary<string, string>() :
			File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => p[1]);

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int value) { return all.ContainsKey(key) ? int.Parse(all[key]) : value; }
		public static float GetFloat(string key, float value) { return all.ContainsKey(key) ? float.Parse(all[key]) : value; }

		public static void SetInt(string key, int value) {
			all[key] = "" + value;
			// Writes the file on every SetInt, whereas Unity keeps changes in memory until
			// PlayerPrefs.Save or quit.
			File.WriteAllLines(file, all.Select(p => p.Key + "=" + p.Value));
		}
	}

	public static class Application {
		public static string[] levels;
		public static Action<string> build;
		public static string loadedLevelName, next;
		public static void LoadLevel(int index) { next = levels[index]; }
		public static void LoadLevel(string name) { next = name; }
	}

	public static class Engine {
		public static List<GameObject> scene = new List<GameObject>();
		static float clock;
		static List<(float due, IEnumerator routine)> waiting = new List<(float, IEnumerator)>();

		public static void Resume(IEnumerator routine) {
			if (routine.MoveNext())
				waiting.Add((clock + ((WaitForSeconds)routine.Current).seconds, routine));
		}

		public static bool Call(object target, string method) {
			MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null)
				m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
			return m != null;
		}

		public static void Frame(float seconds) {
			Time.deltaTime = seconds * Time.timeScale;
			clock += Time.deltaTime;
			List<MonoBehaviour> live = scene.Where(o => o.active).SelectMany(o => o.components).ToList();
			foreach (MonoBehaviour c in live.Where(c => !c.started)) {
				c.started = true;
				Call(c, "Start");
			}
			foreach (MonoBehaviour c in live)
				Call(c, "Update");
			foreach (var w in waiting.Where(w => w.due <= clock).ToList()) {
				waiting.Remove(w);
				Resume(w.routine);
			}
			GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(1, 1, 1));
			GUI.drawn.Clear();
			foreach (MonoBehaviour c in live)
				Call(c, "OnGUI");
			Input.key = null;
			GUI.click = null;
			if (Application.next != null)
				Load(Application.next);
		}

		public static void Load(string level) {
			scene.Clear();
			waiting.Clear();
			Application.loadedLevelName = level;
			Application.next = null;
			Debug.Log("Level loaded: " + level);
			Application.build(level);
		}
	}
}
