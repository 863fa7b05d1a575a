/*
 * Reads commands from standard input, one a line, and turns each into engine input and frames.
 * Main loads the first scene through Start, then hands each line to Run until the game quits or
 * input ends; Start must come first, since Run drives frames of the loaded scene. Run splits the
 * line on spaces, and Follow picks the command by its first word. Pointer commands keep the last
 * position in a shared field, so a later up releases the pointer where it went down or moved. A
 * bad number or name, a missing word or an unknown command is written as one error line, and the
 * loop goes on.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using TorlaRa;
using UnityEngine;

/// <summary>The host's commands, one a line: they run frames and feed the player's input.</summary>
public static class Commands
{
	/// <summary>
	/// One frame is a sixtieth of a second, so wait 0.5 runs 0.5 / (1/60) = 30 frames.
	/// </summary>
	public const float FrameLength = 1 / 60f;
	/// <summary>
	/// Where the pointer last went down or moved; up releases it here.
	/// </summary>
	static Vector3 pointer;

	public static void Start ()
	{
		Host.Begin (Scenes.All ());
	}

	public static void Run (string line, TextWriter output)
	{
		string[] w = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		try {
			if (w.Length > 0) Follow (w, output);
		} catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException) {
			output.WriteLine ("error: " + line + ": " + e.Message);
		}
	}

	static void Follow (string[] w, TextWriter output)
	{
		switch (w [0]) {
		case "wait": Frames (float.Parse (w [1])); break;
		case "key":
			// The key is down for one frame and up for the next, so GetKeyDown and GetKeyUp each
			// see it on one frame only.
			KeyCode key = Enum.Parse<KeyCode> (w [1]);
			Host.Key (key, true);
			Frames (0);
			Host.Key (key, false);
			Frames (0);
			break;
		// The object's world position is used as the pointer point. tap lifts the pointer after
		// one frame; hold keeps it down for the given seconds first.
		case "tap": Press (Find (w [1]).transform.position, 0); break;
		case "hold": Press (Find (w [1]).transform.position, float.Parse (w [2])); break;
		case "down":
		// Both press at x,y and leave the pointer held. A move while held shows as a Moved touch
		// on phone platforms.
		case "move": Press (new Vector3 (float.Parse (w [1]), float.Parse (w [2]), 0), -1); break;
		case "up":
			Host.Pointer (pointer, false);
			Frames (0);
			break;
		case "tilt": Host.Tilt (float.Parse (w [1])); break;
		// Calls the named method on the object's scripts by SendMessage, the way a button handler
		// would be reached.
		case "press": Find (w [1]).SendMessage (w [2]); break;
		case "enter": Meet (w, "OnTriggerEnter", c => c); break;
		case "exit": Meet (w, "OnTriggerExit", c => c); break;
		// A collision gets a Collision whose gameObject and collider are the other side's; trigger
		// messages get the other collider itself.
		case "hit": Meet (w, "OnCollisionEnter", c => new Collision { gameObject = c.gameObject, collider = c }); break;
		case "platform": Application.platform = Enum.Parse<RuntimePlatform> (w [1]); break;
		case "pref": PlayerPrefs.SetInt (w [1], int.Parse (w [2])); break;
		case "buy": AndroidInAppPurchases.PurchaseItem (w [1], null); break;
		case "show":
			// With no name, show lists the active objects; with a name, it shows that object even
			// when inactive.
			if (w.Length == 1)
				output.WriteLine (string.Join (" ", Host.objects.Where (o => o.activeSelf).Select (o => o.name)));
			else
				Show (Host.objects.FirstOrDefault (o => o.name == w [1]) ?? throw new ArgumentException ("no object " + w [1]), output);
			break;
		default: throw new ArgumentException ("unknown command");
		}
	}

	/// <summary>Runs frames for so many seconds, at least one.</summary>
	static void Frames (float seconds)
	{
		// Rounds to whole frames and runs at least one: 0 or -1 seconds give one frame, and 0.01 s
		// gives 0.6, rounded to 1. The loop stops early once a frame sets quit.
		for (int i = Math.Max (1, (int)Math.Round (seconds / FrameLength)); i > 0 && !Host.quit; i--)
			Host.Frame (FrameLength);
	}

	static GameObject Find (string name)
	{
		return GameObject.Find (name) ?? throw new ArgumentException ("no active object " + name);
	}

	/// <summary>The pointer goes down at a point; it comes up after so many seconds, or stays down when they are negative.</summary>
	static void Press (Vector3 position, float seconds)
	{
		pointer = position;
		Host.Pointer (pointer, true);
		Frames (seconds);
		// With negative seconds the pointer stays held after its one frame, until up or another
		// press.
		if (seconds < 0) return;
		Host.Pointer (pointer, false);
		Frames (0);
	}

	static void Meet (string[] w, string message, Func<Collider, object> argument)
	{
		Collider a = Collider (w [1]), b = Collider (w [2]);
		// Each side gets the other's argument. DontRequireReceiver lets an object without the
		// handler be met.
		a.gameObject.SendMessage (message, argument (b), SendMessageOptions.DontRequireReceiver);
		b.gameObject.SendMessage (message, argument (a), SendMessageOptions.DontRequireReceiver);
	}

	static Collider Collider (string name)
	{
		Collider c = Find (name).GetComponent<Collider> ();
		// Disabled colliders are refused, such as the level boxes Scenes builds with their
		// colliders off.
		return c != null && c.enabled ? c : throw new ArgumentException (name + " has no enabled collider");
	}

	static void Show (GameObject o, TextWriter output)
	{
		output.WriteLine (o.name + (o.activeSelf ? " active" : " inactive"));
		foreach (Component c in o.GetComponents<Component> ()) {
			// Takes public fields and indexer-free properties that are not declared on Component
			// or Object. Other members become (null, null, null) and are dropped by the next
			// filter.
			var values = c.GetType ().GetMembers (BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)
				.Where (m => m.DeclaringType != typeof(Component) && m.DeclaringType != typeof(UnityEngine.Object))
				.Select (m => m is FieldInfo f ? (m.Name, f.FieldType, f.GetValue (c)) : m is PropertyInfo p && p.GetIndexParameters ().Length == 0 ? (m.Name, p.PropertyType, p.GetValue (c)) : (null, null, null))
				.Where (v => v.Item2 != null && Shown (v.Item2))
				.Select (v => v.Item1 + "=" + ((v.Item3 as UnityEngine.Object)?.name ?? v.Item3));
			output.WriteLine ("  " + c.GetType ().Name + ": " + string.Join (" ", values));
		}
	}

	/// <summary>Numbers, text, flags, vectors, and assets by their names.</summary>
	static bool Shown (Type t)
	{
		// Only numbers, strings, vectors and assets are shown. Components and GameObjects are left
		// out.
		return t.IsPrimitive || t == typeof(string) || t == typeof(Vector3) || t == typeof(Vector2)
			|| typeof(UnityEngine.Object).IsAssignableFrom (t) && !typeof(Component).IsAssignableFrom (t) && t != typeof(GameObject);
	}

	public static void Main ()
	{
		Start ();
		string line;
		// Ends at end of input, or after a command that makes the game quit.
		while (!Host.quit && (line = Console.ReadLine ()) != null)
			Run (line, Console.Out);
	}
}
