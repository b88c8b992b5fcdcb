// The host of the engine stand-in, written for this project (not an engine API): play/ and the tests drive
// frames, mouse and keys and the save folder, and learn of scene loads through it.
using System;
using System.Collections.Generic;
using System.Threading;

namespace UnityEngine
{
	public static class EngineHost
	{
		/// <summary>Called with the scene's name after a load has cleared the scene, to put in its objects.</summary>
		public static Action<string> SceneLoaded;

		/// <summary>Set by Application.Quit: the host's loop ends.</summary>
		public static bool QuitRequested { get; internal set; }

		/// <summary>The last address Application.OpenURL was asked to open.</summary>
		public static string OpenedUrl { get; internal set; }

		/// <summary>Exceptions the scripts threw in messages and coroutines (logged, the frame went on).</summary>
		public static readonly List<Exception> Errors = new List<Exception>();

		/// <summary>Forgets the whole scene and the engine's state: no objects, time 0, screen 1280x800,
		/// a PC platform, the default save folder, no scene.</summary>
		public static void Reset()
		{
			Engine.Reset();
			Errors.Clear();
			QuitRequested = false;
			OpenedUrl = null;
			Screen.width = 1280;
			Screen.height = 800;
			Application.platform = RuntimePlatform.WindowsPlayer;
			Application.persistentDataPath = null;
		}

		/// <summary>Adds a component of that kind even when the object has one, as a scene file may hold
		/// several (the ShadowMonk prefab's two AudioSources).</summary>
		public static T AddComponent<T>(GameObject g) where T : Component { return (T)Engine.Add(g, typeof(T)); }

		/// <summary>Names the loaded scene holds no object of: GameObject.Find gives null for them, not a
		/// blank object. Cleared with each scene load.</summary>
		public static void Lacking(params string[] names) { Engine.lacking.UnionWith(names); }

		/// <summary>Every live component of that kind in the scene (play/'s stand-in for the animation clips
		/// goes through the animators).</summary>
		public static List<T> Components<T>() where T : Component
		{
			List<T> all = new List<T>();
			foreach (GameObject g in Engine.objects.ToArray()) all.AddRange(Engine.Own(g, typeof(T)).ConvertAll(c => (T)c));
			return all;
		}

		/// <summary>Loads a scene now (not at the end of a frame): the scene is cleared and SceneLoaded called.</summary>
		public static void LoadScene(string name) { Engine.LoadScene(name); }

		public static void RunFrame() { Engine.Frame(); }

		public static void RunFrames(int n)
		{
			for (int i = 0; i < n; i++) Engine.Frame();
		}

		/// <summary>Runs frames for that many seconds of real time, about 100 a second.</summary>
		public static void RunFor(float seconds)
		{
			DateTime end = DateTime.Now.AddSeconds(seconds);
			do
			{
				Engine.Frame();
				Thread.Sleep(10);
			} while (DateTime.Now < end);
		}

		public static Vector3 MousePosition { get { return Input.mousePosition; } set { Input.mousePosition = value; } }

		/// <summary>Sends OnMouseDown to every script of the object that declares it (button 0 is down in
		/// the next frame). Nothing is sent when all its colliders are disabled; returns whether it was.</summary>
		public static bool MouseDown(GameObject target) { Input.Press("down0"); return Mouse(target, "OnMouseDown"); }
		public static bool MouseDown(string name) { return MouseDown(Named(name)); }
		public static bool MouseDrag(GameObject target) { return Mouse(target, "OnMouseDrag"); }
		public static bool MouseDrag(string name) { return MouseDrag(Named(name)); }
		public static bool MouseUp(GameObject target) { Input.Press("up0"); return Mouse(target, "OnMouseUp"); }
		public static bool MouseUp(string name) { return MouseUp(Named(name)); }

		/// <summary>The key is down in the next frame.</summary>
		public static void PressKey(KeyCode key) { Input.Press(key); }

		/// <summary>Application.persistentDataPath; null goes back to the default folder.</summary>
		public static string PersistentDataPath { get { return Application.persistentDataPath; } set { Application.persistentDataPath = value; } }

		/// <summary>The object and its children, a line each: its components, with renderers on or off and
		/// their sprite, texts, Animator parameters and behaviours that are off (play/'s show command).</summary>
		public static string Show(string name)
		{
			GameObject g = Engine.Find(name);
			return g == null ? "No object named " + name + " in the scene." : Show(g, "");
		}

		static string Show(GameObject g, string indent)
		{
			string s = indent + g.name + " (active)";
			foreach (Component c in g.components)
			{
				if (c is Transform) continue;
				s += " | " + c.GetType().Name;
				if (c is Renderer r) s += (r.enabled ? " on" : " off") + (c is SpriteRenderer sr && sr.sprite != null ? " sprite " + sr.sprite.name : "");
				else if (c is Behaviour b && !b.enabled) s += " off";
				if (c is TextMesh t) s += " \"" + t.text.Replace("\n", "\\n") + "\"";
				if (c is Animator a) foreach (KeyValuePair<string, object> p in a.parameters) s += " " + p.Key + "=" + p.Value;
			}
			foreach (Transform child in g.tr.children) s += "\n" + Show(child.go, indent + "  ");
			return s;
		}

		static GameObject Named(string name)
		{
			return Engine.Find(name) ?? throw new ArgumentException("No object named " + name + " in the scene.");
		}

		static bool Mouse(GameObject target, string message)
		{
			List<Component> colliders = Engine.Own(target, typeof(Collider2D));
			if (colliders.Count > 0 && !colliders.Exists(c => ((Collider2D)c).enabled)) return false;
			foreach (Component c in target.components.ToArray())
				if (c is MonoBehaviour && !c.destroyed) Engine.Send(c, message);
			return true;
		}
	}
}
