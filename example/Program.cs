// The start: builds the levels that src/ loads on the engine stand-in, with placeholder art, and plays
// them from commands typed on standard input (see README.md).
using System;
using System.Linq;
using UnityEngine;

public static class Program {

	public static void Main(string[] args) {
		// With no argument the bike select level opens; a first argument, if given, is taken as a
		// level name, as listed in Open.
		Open(args.Length > 0 ? args[0] : "bike select");
		string line;
		while ((line = Console.ReadLine()) != null) {
			// Commands are words split on single spaces: wait seconds, click x y, key name, send
			// object method, or show. Any other first word, and a blank line, does nothing.
			string[] a = line.Split(' ');
			if (a[0] == "wait")
				Wait(float.Parse(a[1]));
			else if (a[0] == "click")
				GUI.click = new Vector2(float.Parse(a[1]), float.Parse(a[2]));
			else if (a[0] == "key")
				Input.key = (KeyCode)Enum.Parse(typeof(KeyCode), a[1]);
			else if (a[0] == "send")
				GameObject.Find(a[1]).SendMessage(a[2]);
			else if (a[0] == "show") {
				// show prints what the OnGUI calls drew since the last frame began, then every
				// object in the scene, inactive ones included.
				foreach (var d in GUI.drawn)
					Console.WriteLine("drawn " + d.what + " " + d.rect);
				foreach (GameObject o in Engine.scene)
					Console.WriteLine(o.name + (o.active ? " active " : " inactive ") + o.transform.position);
			}
		}
	}

	public static void Open(string level) {
		Screen.width = 1920;
		Screen.height = 1080;
		Application.levels = new[] { "menu", "bike select", "gameplay_Harley 2" };
		// Engine.Load calls this builder after clearing the scene. Each load, including one
		// requested through Application.LoadLevel, therefore rebuilds the level's objects from
		// scratch.
		Application.build = Build;
		Engine.Load(level);
	}

	public static void Wait(float seconds) {
		// One frame is 0.02 s, so a second is 50 frames. Rounding keeps a float product such as
		// 0.46f * 50 at 23 frames instead of losing one to truncation.
		for (int i = 0; i < Math.Round(seconds * 50); i++)
			Engine.Frame(0.02f);
	}

	static void Build(string level) {
		// This is made in every level, menu included, before that level's own objects.
		Make("admob", true).AddComponent<Admob>();
		if (level == "bike select") {
			BikeSelect b = Fill(Make("bike select", true).AddComponent<BikeSelect>());
			b.biker_ = Four("bike", true);
			foreach (GameObject o in b.biker_)
				o.transform.position = b.pos_1;
			b.price_ = new[] { 0, 0, 300, 800 };
			b.title_locked = Enumerable.Range(0, 4).Select(i => Tex("title_locked" + i)).ToArray();
			b.title_unlocked = Enumerable.Range(0, 4).Select(i => Tex("title_unlocked" + i)).ToArray();
			b.canvas = Make("canvas", false);
			b.canvas1 = Make("canvas1", false);
			b.objsound_ = Make("music", true);
			b.objsound_.audio.clip = new AudioClip { name = "music" };
		}
		if (level == "gameplay_Harley 2") {
			GameObject game = Make("game", true);
			GameControl g = Fill(game.AddComponent<GameControl>());
			game.AddComponent<SignInReceiver>();
			g.bikes_ = Four("bike", false);
			g.cam_ = Make("camera", true).AddComponent<SmoothFollow>();
			HerdleSpawn h = Make("spawner", true).AddComponent<HerdleSpawn>();
			h.game_control = g;
			h.bost_nos = new[] { new GameObject("bost"), new GameObject("nos") };
			// The two templates are taken out of the scene, so Find, Frame and show skip them.
			// They only serve as originals for Instantiate.
			Engine.scene.RemoveAll(h.bost_nos.Contains);
			h.min_point = -5;
			h.ab_timer = 1;
		}
	}

	static GameObject Make(string name, bool active) {
		GameObject o = new GameObject(name);
		o.active = active;
		return o;
	}

	static GameObject[] Four(string name, bool active) {
		return Enumerable.Range(0, 4).Select(i => Make(name + i, active)).ToArray();
	}

	static Texture Tex(string name) {
		return new Texture { name = name, width = 300, height = 100 };
	}

	/// <summary>
	/// Gives each public field of type GUIStyle, AudioClip or Texture an object named after the
	/// field. What GUI.drawn records is then the field name, such as right_ or buy_, and that is
	/// what the tests look up.
	/// </summary>
	static T Fill<T>(T script) {
		foreach (var f in typeof(T).GetFields()) {
			if (f.FieldType == typeof(GUIStyle))
				f.SetValue(script, new GUIStyle { name = f.Name });
			if (f.FieldType == typeof(AudioClip))
				f.SetValue(script, new AudioClip { name = f.Name });
			if (f.FieldType == typeof(Texture))
				f.SetValue(script, Tex(f.Name));
		}
		return script;
	}
}
