// Stand-in of the Unity engine (not Unity's code): the frame loop, scenes, time, input and the
// other engine services the scripts call. Host is the part a program embedding it drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	/// <summary>What the engine's host does: lists the scenes, runs frames and sets the next frame's input.</summary>
	public static class Host
	{
		public static readonly List<GameObject> objects = new List<GameObject> ();
		public static readonly List<Rect> drawn = new List<Rect> ();
		public static bool quit;
		static List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>> ();
		static readonly List<Coroutine> coroutines = new List<Coroutine> ();
		static bool loading;
		static int frame;
		internal static int level = -1, pendingLevel = -1;
		internal static double clock;

		/// <summary>Takes the scenes in build order, each with the code that builds it, and loads scene 0.</summary>
		public static void Begin (List<KeyValuePair<string, Action>> buildOrder)
		{
			scenes = buildOrder;
			quit = false;
			clock = 0;
			Time.timeScale = 1;
			Application.platform = RuntimePlatform.Android;
			Input.Reset ();
			Load (0);
		}

		internal static string SceneName (int index)
		{
			return index >= 0 && index < scenes.Count ? scenes [index].Key : null;
		}

		internal static void LoadLater (int index)
		{
			if (SceneName (index) == null)
				Debug.Log ("Level " + index + " couldn't be loaded because it is not in the build settings");
			else
				pendingLevel = index;
		}

		internal static void LoadLater (string name)
		{
			int index = scenes.FindIndex (s => s.Key == name);
			if (index < 0)
				Debug.Log ("Level '" + name + "' couldn't be loaded because it is not in the build settings");
			else
				pendingLevel = index;
		}

		static void Load (int index)
		{
			foreach (GameObject o in objects.ToArray ())
				foreach (Component c in o.GetComponents<Component> ()) Disable (c);
			objects.Clear ();
			coroutines.Clear ();
			level = index;
			pendingLevel = -1;
			Time.timeSinceLevelLoad = 0;
			loading = true;
			scenes [index].Value ();
			loading = false;
			foreach (GameObject o in objects.ToArray ())
				foreach (Component c in o.GetComponents<Component> ()) Enable (c);
		}

		/// <summary>Runs one frame of the given length: Start, Update, coroutines, OnGUI, then a pending scene load.</summary>
		public static void Frame (float seconds)
		{
			frame++;
			Time.deltaTime = seconds * Time.timeScale;
			clock += Time.deltaTime;
			Time.timeSinceLevelLoad += Time.deltaTime;
			Input.NextFrame ();
			drawn.Clear ();
			Behaviours (b => !b.started, b => { b.started = true; b.Call ("Start"); });
			Behaviours (b => b.started, b => b.Call ("Update"));
			foreach (Coroutine c in coroutines.ToArray ())
				if (c.frame < frame && clock >= c.resumeAt && coroutines.Contains (c)) Step (c);
			Behaviours (b => b.started, b => b.Call ("OnGUI"));
			if (pendingLevel >= 0) Load (pendingLevel);
		}

		static void Behaviours (Func<MonoBehaviour, bool> which, Action<MonoBehaviour> call)
		{
			foreach (GameObject o in objects.ToArray ())
				foreach (MonoBehaviour b in o.GetComponents<MonoBehaviour> ())
					if (o.active && b.enabled && which (b)) call (b);
		}

		public static void Key (KeyCode key, bool down)
		{
			(down ? Input.nextDown : Input.nextUp).Add (key);
		}

		/// <summary>The pointer for the next frames: a touch on phone platforms, which drives the mouse too, else the mouse.</summary>
		public static void Pointer (Vector3 position, bool down)
		{
			Input.nextPosition = position;
			Input.nextHeld = down;
		}

		public static void Tilt (float x)
		{
			Input.acceleration = new Vector3 (x, 0, 0);
		}

		internal static void Enable (Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (loading || b == null || !b.gameObject.active) return;
			if (!b.awoken) {
				b.awoken = true;
				b.Call ("Awake");
			}
			if (b.enabled && !b.onEnabled) {
				b.onEnabled = true;
				b.Call ("OnEnable");
			}
		}

		internal static void Disable (Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null && b.onEnabled) {
				b.onEnabled = false;
				b.Call ("OnDisable");
			}
		}

		/// <summary>Runs a coroutine to its next yield; WaitForSeconds counts scaled time, anything else waits a frame.</summary>
		internal static void Step (Coroutine c)
		{
			coroutines.Remove (c);
			if (!c.routine.MoveNext ()) return;
			WaitForSeconds wait = c.routine.Current as WaitForSeconds;
			c.resumeAt = clock + (wait == null ? 0 : wait.seconds);
			c.frame = frame;
			if (c.owner.gameObject.active) coroutines.Add (c);
		}

		internal static void StopCoroutines (GameObject o)
		{
			coroutines.RemoveAll (c => c.owner.gameObject == o);
		}
	}

	public enum RuntimePlatform { OSXEditor = 0, WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }

	public static class Application
	{
		/// <summary>
		/// A writable field here, which the platform command sets; in Unity, Application.platform
		/// is a read-only property given by the running player.
		/// </summary>
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static int loadedLevel { get { return Host.level; } }
		public static string loadedLevelName { get { return Host.SceneName (Host.level); } }

		public static void LoadLevel (int index)
		{
			Host.LoadLater (index);
		}

		public static void LoadLevel (string name)
		{
			Host.LoadLater (name);
		}

		public static void OpenURL (string url)
		{
			// Only logs the URL; Unity's OpenURL hands it to the system to open.
			Debug.Log ("Application.OpenURL " + url);
		}

		public static void Quit ()
		{
			Debug.Log ("Application.Quit");
			Host.quit = true;
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
		public static float time { get { return (float)Host.clock; } }
		public static float timeSinceLevelLoad { get; internal set; }
	}

	/// <summary>
	/// Only Escape and R are defined here, while Unity's KeyCode names every key, so the key
	/// command rejects any other name.
	/// </summary>
	public enum KeyCode { Escape = 27, R = 114 }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		internal static HashSet<KeyCode> nextDown = new HashSet<KeyCode> (), nextUp = new HashSet<KeyCode> ();
		static HashSet<KeyCode> down = new HashSet<KeyCode> (), up = new HashSet<KeyCode> ();
		internal static Vector3 nextPosition;
		internal static bool nextHeld;
		static bool held, pressed, released;
		static Touch[] touches = new Touch[0];

		public static Vector3 mousePosition { get; private set; }
		public static Vector3 acceleration { get; internal set; }
		public static int touchCount { get { return touches.Length; } }

		internal static void Reset ()
		{
			nextDown.Clear ();
			nextUp.Clear ();
			nextHeld = false;
			acceleration = Vector3.zero;
			NextFrame ();
		}

		internal static void NextFrame ()
		{
			down = nextDown;
			up = nextUp;
			nextDown = new HashSet<KeyCode> ();
			nextUp = new HashSet<KeyCode> ();
			pressed = nextHeld && !held;
			released = !nextHeld && held;
			bool moved = nextPosition != mousePosition;
			held = nextHeld;
			mousePosition = nextPosition;
			bool phone = Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer;
			touches = phone && (held || released)
				? new[] { new Touch { position = mousePosition, phase = pressed ? TouchPhase.Began : released ? TouchPhase.Ended : moved ? TouchPhase.Moved : TouchPhase.Stationary } }
				: new Touch[0];
		}

		public static bool GetKeyDown (KeyCode key)
		{
			return down.Contains (key);
		}

		public static bool GetKeyUp (KeyCode key)
		{
			return up.Contains (key);
		}

		public static bool GetMouseButton (int button)
		{
			// Only button 0 is tracked; buttons 1 and 2 always read as up here, while Unity
			// reports them.
			return button == 0 && held;
		}

		public static bool GetMouseButtonDown (int button)
		{
			return button == 0 && pressed;
		}

		public static bool GetMouseButtonUp (int button)
		{
			return button == 0 && released;
		}

		public static Touch GetTouch (int index)
		{
			return touches [index];
		}
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed 800 by 480 screen that code may overwrite; in Unity, width and height are
		/// read-only and follow the real window or display.
		/// </summary>
		public static int width = 800, height = 480;
		public static int sleepTimeout = SleepTimeout.SystemSetting;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1, SystemSetting = -2;
	}

	/// <summary>Saved ints, kept in memory for the run.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> ints = new Dictionary<string, int> ();

		public static int GetInt (string key, int defaultValue = 0)
		{
			int value;
			return ints.TryGetValue (key, out value) ? value : defaultValue;
		}

		public static void SetInt (string key, int value)
		{
			ints [key] = value;
		}

		public static void DeleteAll ()
		{
			ints.Clear ();
		}
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			// Writes to standard error; Unity writes to its console and the player log.
			Console.Error.WriteLine (message);
		}
	}

	public static class Resources
	{
		/// <summary>A blank asset named after the path, when a placeholder file for it stands in the Resources folder beside the build.</summary>
		public static Object Load (string path, Type type)
		{
			string file = Path.Combine (AppContext.BaseDirectory, "Resources", path);
			string folder = Path.GetDirectoryName (file);
			if (!Directory.Exists (folder) || !Directory.GetFiles (folder, Path.GetFileName (file) + ".*").Any ())
				return null;
			Object asset = (Object)Activator.CreateInstance (type);
			asset.name = Path.GetFileName (path);
			return asset;
		}
	}
}
