using System;
using System.IO;
using System.Linq;
using SelteMex;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Each test starts the game as the example does: scene 0, empty saved prefs, the ad SDK not yet configured.</summary>
public abstract class GameTest
{
	readonly StringWriter log = new StringWriter (), output = new StringWriter ();

	protected GameTest ()
	{
		PlayerPrefs.DeleteAll ();
		TenlogixAds.tenlogixAdsSdk_initialized = false;
		Console.SetError (log);
		Commands.Start ();
	}

	/// <summary>Follows the example's commands; none may be refused.</summary>
	protected void Run (params string[] lines)
	{
		foreach (string line in lines)
			Commands.Run (line, output);
		Assert.Equal ("", output.ToString ());
	}

	/// <summary>Starts a level from the menu and plays past its mission statement.</summary>
	protected void Play (int level)
	{
		Run ("pref LevelOpen 5", "press MainMenu btn_play", "wait 0.1", "tap level" + level, "wait 0.1", "press MainCamera btn_Play", "wait 0.1");
	}

	protected int Logged (string line)
	{
		return log.ToString ().Split (Environment.NewLine).Count (l => l == line);
	}

	protected static GameObject Obj (string name)
	{
		return Host.objects.First (o => o.name == name);
	}

	protected static T Get<T> (string name)
	{
		return Obj (name).GetComponent<T> ();
	}

	protected static bool Active (string name)
	{
		return Obj (name).activeSelf;
	}

	protected static GameSetup Setup { get { return Get<GameSetup> ("MainCamera"); } }
	protected static CarController Car { get { return Get<CarController> ("ambulance"); } }
}
