// Stand-in for the engine's static services and small types (Screen, Input, Time, Debug, Application,
// Handheld, Cursor, Resources, yield instructions, attributes, SceneManagement, an empty UI namespace),
// written for this project from the calls in src/. EngineHost (EngineHost.cs) sets what the host decides.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public sealed class Screen
	{
		public static int width { get; internal set; } = 1280;
		public static int height { get; internal set; } = 800;
	}

	public enum KeyCode { Escape }

	/// <summary>Holds what the host set for the current frame.</summary>
	public class Input
	{
		static readonly HashSet<object> now = new HashSet<object>(), next = new HashSet<object>();
		public static Vector3 mousePosition { get; internal set; }
		public static bool GetKeyDown(KeyCode key) { return now.Contains(key); }
		public static bool GetMouseButtonDown(int button) { return now.Contains("down" + button); }
		public static bool GetMouseButtonUp(int button) { return now.Contains("up" + button); }

		internal static void Press(object what) { next.Add(what); }
		internal static void NextFrame() { now.UnionWith(next); next.Clear(); }
		internal static void EndFrame() { now.Clear(); }
		internal static void Clear() { now.Clear(); next.Clear(); mousePosition = new Vector3(); }
	}

	/// <summary>Seconds of real time since the host's Reset, read at the start of each frame.</summary>
	public class Time
	{
		public static float time { get; internal set; }
	}

	public class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public enum RuntimePlatform { WindowsPlayer, OSXPlayer, LinuxPlayer, Android, IPhonePlayer }

	public class Application
	{
		static string dataPath;
		public static bool isEditor { get { return false; } }
		public static bool isPlaying { get { return true; } }
		public static RuntimePlatform platform { get; internal set; }

		/// <summary>Set by the host; by default a folder under the user's local application data.</summary>
		public static string persistentDataPath
		{
			get
			{
				string path = dataPath ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Belnodor");
				Directory.CreateDirectory(path);
				return path;
			}
			internal set { dataPath = value; }
		}

		public static void Quit() { EngineHost.QuitRequested = true; }

		public static void OpenURL(string url)
		{
			EngineHost.OpenedUrl = url;
			Console.WriteLine("OpenURL " + url);
		}
	}

	public class Handheld
	{
		/// <summary>There is no device to vibrate.</summary>
		public static void Vibrate() { }
	}

	public enum CursorMode { ForceSoftware }

	public class Cursor
	{
		public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) { }
	}

	/// <summary>Missing art is a blank placeholder asset of the asked name.</summary>
	public sealed class Resources
	{
		public static T Load<T>(string path) where T : Object { return (T)Blank(path, typeof(T)); }
		public static ResourceRequest LoadAsync(string path, Type systemTypeInstance) { return new ResourceRequest { asset = Blank(path, systemTypeInstance) }; }
		public static ResourceRequest LoadAsync<T>(string path) where T : Object { return LoadAsync(path, typeof(T)); }

		/// <summary>Blank assets named after the placeholder files in the folder Resources/path (beside the
		/// program, else src/Resources/path above the current directory); none when there is no folder.</summary>
		public static T[] LoadAll<T>(string path) where T : Object
		{
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			for (DirectoryInfo up = new DirectoryInfo(Directory.GetCurrentDirectory()); !Directory.Exists(dir) && up != null; up = up.Parent)
				dir = Path.Combine(up.FullName, "src", "Resources", path);
			if (!Directory.Exists(dir)) return new T[0];
			return Directory.GetFiles(dir).Select(Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal)
				.Select(n => (T)Blank(path + "/" + n, typeof(T))).ToArray();
		}

		static Object Blank(string path, Type type)
		{
			string key = type.FullName + ":" + path;
			if (!Engine.assets.TryGetValue(key, out Object asset))
			{
				asset = (Object)Activator.CreateInstance(type, true);
				asset.name = path.Substring(path.LastIndexOf('/') + 1);
				Engine.assets[key] = asset;
			}
			return asset;
		}
	}

	public class YieldInstruction { }

	public class AsyncOperation : YieldInstruction { }

	/// <summary>Done at once: a coroutine that yields it goes straight on.</summary>
	public class ResourceRequest : AsyncOperation
	{
		public Object asset { get; internal set; }
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal readonly Stack<System.Collections.IEnumerator> stack = new Stack<System.Collections.IEnumerator>();
		internal bool done;
		internal int resumeFrame;
		internal float resumeTime;
		internal Coroutine waitOn;
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class RangeAttribute : Attribute
	{
		public RangeAttribute(float min, float max) { }
	}

	public class MissingReferenceException : SystemException
	{
		public MissingReferenceException(string message) : base(message) { }
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
	}

	public class SceneManager
	{
		public static Scene GetActiveScene() { return new Scene { name = Engine.scene }; }

		/// <summary>Takes effect at the end of the frame: the scene's objects go and the host is told.</summary>
		public static void LoadScene(string sceneName) { Engine.nextScene = sceneName; }
	}
}

namespace UnityEngine.UI
{
	// Imported by a script, nothing of it used.
	internal static class Unused { }
}
