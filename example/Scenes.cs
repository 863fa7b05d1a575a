/*
 * Builds each scene of the game in code for the host. All lists the scene names in build order,
 * each with its builder, and all five levels share the Level builder. Each builder creates game
 * objects, adds scripts and fills their public fields as a scene file would, placing buttons at
 * the pixel points the pointer commands use. Wire then gives each GameObject field that is still
 * null a new object named after the field. For that reason Wire must run after a script's fields
 * are set by hand, since it only fills the null ones.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using TorlaRa;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The game's scenes in build order, built in code as the engine would load them.</summary>
public static class Scenes
{
	public static List<KeyValuePair<string, Action>> All ()
	{
		// Index 0, main, is what Host.Begin loads; levelselection is index 1.
		var scenes = new List<KeyValuePair<string, Action>> {
			new KeyValuePair<string, Action> ("main", Menu),
			new KeyValuePair<string, Action> ("levelselection", LevelSelect)
		};
		// Adds level1 to level5 at indexes 2 to 6, all built by Level.
		for (int i = 1; i <= 5; i++)
			scenes.Add (new KeyValuePair<string, Action> ("level" + i, Level));
		return scenes;
	}

	static GameObject Obj (string name, float x = 0, float y = 0, float z = 0, bool active = true)
	{
		GameObject o = new GameObject (name);
		o.transform.position = new Vector3 (x, y, z);
		// With active false the object is made inactive, so the host neither wakes nor updates its
		// scripts.
		o.SetActive (active);
		return o;
	}

	/// <summary>An object with a box collider, for the pointer or other colliders to meet.</summary>
	static GameObject Box (string name, float x, float y, float z, float size, bool active = true)
	{
		GameObject o = Obj (name, x, y, z, active);
		// The collider is a cube with sides of the given size.
		o.AddComponent<BoxCollider> ().size = new Vector3 (size, size, size);
		return o;
	}

	/// <summary>Gives each public GameObject field left unset an object of the field's name.</summary>
	static void Wire (MonoBehaviour script, bool active)
	{
		// GetFields without flags returns public fields only. Fields typed GameObject[] are not
		// filled, because their type is not GameObject; active decides whether the new objects are
		// active.
		foreach (FieldInfo f in script.GetType ().GetFields ())
			if (f.FieldType == typeof(GameObject) && f.GetValue (script) == null)
				f.SetValue (script, Obj (f.Name, active: active));
	}

	static GameObject[] Objs (string name, int count, bool active = true)
	{
		GameObject[] objects = new GameObject[count];
		for (int i = 0; i < count; i++)
			objects [i] = Obj (name + (i + 1), active: active);
		return objects;
	}

	static void Menu ()
	{
		MainMenu menu = Obj ("MainMenu").AddComponent<MainMenu> ();
		menu.play = Obj ("play");
		menu.feedback_btn = Obj ("feedback");
		menu.moreapps = Obj ("moreapps");
		// MainMenu's other GameObject fields get inactive objects.
		Wire (menu, false);
		AndroidInAppPurchases purchases = Obj ("InAppPurchases").AddComponent<AndroidInAppPurchases> ();
		purchases.SKUs = new[] { "removeads", "unlockall" };
		purchases.googlePublicKey = "store-public-key";
	}

	static void LevelSelect ()
	{
		LevelSelection selection = Obj ("LevelSelection").AddComponent<LevelSelection> ();
		selection.UIcamera = Obj ("UICamera", z: -10).AddComponent<Camera> ();
		selection.backBtn = Box ("back", 60, 420, 0, 80);
		selection.loading = Obj ("loading", active: false);
		selection.levels = new GameObject[5];
		// Five boxes, 100 pixels apart, at x 100 to 500 and y 240.
		for (int i = 0; i < 5; i++) {
			GameObject level = Box ("level" + (i + 1), 100 * (i + 1), 240, 0, 80);
			// With its collider off, the enter, exit and hit commands refuse a level box.
			level.GetComponent<BoxCollider> ().enabled = false;
			level.AddComponent<SpriteRenderer> ().sprite = new Sprite { name = "lock" };
			selection.levels [i] = level;
		}
		// LevelManager's GameObject fields are filled with active objects.
		Wire (Obj ("LevelManager").AddComponent<LevelManager> (), true);
	}

	static void Level ()
	{
		Camera hud = Obj ("HudCamera", z: -10).AddComponent<Camera> ();
		// The ground box is 1 unit across, centred at y -1, and tagged ground.
		Box ("Ground", 0, -1, 0, 1).tag = "ground";
		GameSetup setup = Obj ("MainCamera", 0, 5, -10).AddComponent<GameSetup> ();
		setup.maxTime = 300;
		setup.timeText = Obj ("timeText").AddComponent<TextMesh> ();
		setup.levelText = Obj ("levelText").AddComponent<TextMesh> ();
		setup.healthBar = Obj ("healthBar");
		// CarController.Start moves the pads to their places from the screen's right edge.
		setup.race = Box ("GasPad", 0, 80, 0, 80);
		setup.brake = Box ("BreakPad", 0, 80, 0, 80);
		setup.gear = Box ("GearPad", 0, 300, 0, 80);
		// The joystick starts inactive, at pixel 100,100.
		setup.joyStick = Obj ("MoveJoystick", 100, 100, active: false);
		setup.miniMapCamera = Obj ("MipMapCamera", 0, 100, 0);
		setup.miniMapCamera.AddComponent<Camera> ();
		// There are four destinations; the last lies at negative z, behind the start.
		setup.destinations = new[] { Box ("destination1", 0, 0, 40, 4), Box ("destination2", 10, 0, 60, 4), Box ("destination3", 20, 0, 80, 4), Box ("destination4", 0, 0, -40, 4) };
		setup.miniMapIcons = new[] { Obj ("miniMapIcon1"), Obj ("miniMapIcon4") };

		GameObject ambulance = setup.ambulance = Box ("ambulance", 0, 0, 0, 3);
		ambulance.AddComponent<Rigidbody> ().mass = 1500;
		CarController car = ambulance.AddComponent<CarController> ();
		car.wheels = new Transform[4];
		car.tyre = new Transform[4];
		string[] corners = { "FL", "FR", "RL", "RR" };
		// Corners run FL, FR, RL, RR, so wheels [i] and tyre [i] are the same corner. Only the
		// wheels get a WheelCollider, of radius 0.4.
		for (int i = 0; i < 4; i++) {
			car.wheels [i] = Obj ("Wheel" + corners [i]).transform;
			car.wheels [i].gameObject.AddComponent<WheelCollider> ().radius = 0.4f;
			car.tyre [i] = Obj ("Tyre" + corners [i]).transform;
		}
		car.frdisks = new[] { Obj ("DiskFL").transform, Obj ("DiskFR").transform };
		car.GasPad = setup.race;
		car.BreakPad = setup.brake;
		car.GearPad = setup.gear;
		// The renderers must exist before the next line reads the gear pad's renderer.
		foreach (GameObject pad in new[] { car.GasPad, car.BreakPad, car.GearPad })
			pad.AddComponent<SpriteRenderer> ();
		// The chained assignment makes the gear pad's sprite and gearForward the same Sprite, so
		// the pad starts on forward.
		car.gearForward = car.GearPad.GetComponent<SpriteRenderer> ().sprite = new Sprite { name = "gearForward" };
		car.gearReverse = new Sprite { name = "gearReverse" };
		car.hornButton = Box ("Horn", 520, 80, 0, 60);
		car.hornSound = new AudioClip { name = "horn" };
		car.hcamera = hud;
		car.enginePower = 1000;
		car.maxSpeed = 60;
		car.deacclerationSpeed = 30;
		// Rotation sits on the ambulance beside CarController, which it looks up in Start. Its
		// wheel is a 120-pixel box at 100,100.
		ambulance.AddComponent<Rotation> ().wheel = Box ("SteeringWheel", 100, 100, 0, 120);

		// The doctor starts inactive, beside ambParking1.
		GameObject doctor = setup.doctor = Box ("doctor", 2, 0, 42, 1, false);
		DoctorPlay doctorPlay = doctor.AddComponent<DoctorPlay> ();
		doctorPlay.arrow = Obj ("doctorArrow");
		doctorPlay.hurtedLoins = Objs ("hurtLion", 2);
		// Both lists hold two objects each; the fresh ones start inactive.
		doctorPlay.freshLoins = Objs ("freshLion", 2, false);
		Wire (doctorPlay, false);
		EasyJoystick moveJoystick = setup.joyStick.AddComponent<EasyJoystick> ();
		// Both axes point at the doctor's transform.
		moveJoystick.XAxisTransform = moveJoystick.YAxisTransform = doctor.transform;

		AmbPlay ambPlay = ambulance.AddComponent<AmbPlay> ();
		ambPlay.maxHealth = 100;
		ambPlay.healthBar = setup.healthBar.AddComponent<Image> ();
		ambPlay.doctor = doctor;
		// The two parking spots lie at z 42 and z -42.
		ambPlay.destination = new[] { Obj ("ambParking1", 0, 0, 42), Obj ("ambParking4", 0, 0, -42) };
		// DoorOpen goes in no field, so commands reach it by its name.
		Box ("DoorOpen", 0, 0, 20, 4);
		ambPlay.door1 = Obj ("door1");
		ambPlay.door2 = Obj ("door2");
		ambPlay.door1.AddComponent<Animation> ();
		ambPlay.door2.AddComponent<Animation> ();
		Wire (ambPlay, false);

		// Only the arrows start inactive; the parking and spot objects are active.
		GameObject[] horses = new GameObject[5], parked = Objs ("horseParking", 5), spots = Objs ("horseSpot", 5), arrows = Objs ("horseArrow", 5, false);
		Transform[] waypoints = { Obj ("waypoint1", -20, 0, 10).transform, Obj ("waypoint2", -30, 0, 20).transform, Obj ("waypoint3", -20, 0, 30).transform };
		GameObject horseDestination = Box ("horseDestination", -40, 0, 40, 4);
		horseDestination.tag = "destination";
		// The truck destination starts inactive.
		GameObject truckDestination = Box ("truckDestination", 30, 0, -20, 4, false);
		GameObject horseJoystick = Obj ("HorseJoystick", 400, 400);
		horseJoystick.AddComponent<EasyJoystick> ();
		for (int i = 0; i < 5; i++) {
			// The horses stand in a row at x -20, -22, -24, -26 and -28, with z 15.
			horses [i] = Obj ("Horse" + (i + 1), -20 - 2 * i, 0, 15);
			horses [i].AddComponent<CharacterController> ();
			horses [i].AddComponent<Animation> ();
			// All five horses share one waypoint array.
			horses [i].AddComponent<MoveTowards> ().targertArray = waypoints;
		}
		foreach (GameObject horse in horses) {
			// Each HorsePlay gets references to the same arrays, so a change made through one is
			// seen by all five.
			HorsePlay play = horse.AddComponent<HorsePlay> ();
			play.horse = horses;
			play.parkedHorse = parked;
			play.destinationArray = spots;
			play.arrow = arrows;
			play.destination = horseDestination;
			play.truckDestination = truckDestination;
			play.joystick = horseJoystick;
		}

		// The compass turns toward destination1.
		Obj ("compass", 0, 2, 0).AddComponent<LookAtTarget> ().target = setup.destinations [0].transform;
		TouchScreenController view = Obj ("View", 0, 2, 0).AddComponent<TouchScreenController> ();
		view.PlayerCamera = Obj ("ViewCamera", 0, 2, 0).AddComponent<Camera> ();
		// Pointer points with x from 250 up to 550 and y from 150 up to 350 fall in the touch
		// area; Rect.Contains excludes the far edges.
		view.touchAim = new TouchScreenVal { AreaTouch = new Rect (250, 150, 300, 200), AreaTexture = new Texture2D { name = "aim" } };
		// Wire runs last, after every hand-set field of GameSetup, so it only fills the rest.
		Wire (setup, false);
	}
}
