/*
 * Plays the game through scripted commands one feature at a time and asserts on scene objects,
 * saved prefs, logged lines and static fields. The features are menu ads, level selection and
 * unlocking, a full level session, the driving pads and steering, the doctor and horse hand-offs,
 * the view camera and in-app purchases. Log counts can be exact because each test starts from
 * GameTest's fresh game. Several tests set a static or public field such as
 * GameSetup.destinationCount or switchControl directly, so that the next frame takes a branch
 * without playing up to it.
 */
using OnePF;
using SelteMex;
using TorlaRa;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test a job of ../shared/JOBS.md, in its order.</summary>
public class JobTests : GameTest
{
	[Fact]
	public void MenuStartConfiguresTheAdSdkOnceAndAsksForAdsEachTime ()
	{
		// Set away from NeverSleep first, so the assertion after the first wait can only pass if
		// the menu's start changes it.
		Screen.sleepTimeout = SleepTimeout.SystemSetting;
		Run ("wait 0.1");
		Assert.Equal (SleepTimeout.NeverSleep, Screen.sleepTimeout);
		Assert.True (TenlogixAds.tenlogixAdsSdk_initialized);
		// Going to level selection and back enters the menu a second time. So the SDK's config and
		// init are logged once each, while banner and interstitial requests are logged twice, once
		// per menu visit.
		Run ("press MainMenu btn_play", "wait 0.1", "tap back", "wait 0.1");
		Assert.Equal ("main", Application.loadedLevelName);
		Assert.Equal (1, Logged ("TenlogixAds.setConfig com.elmevex.animal.hospital.bus.service"));
		Assert.Equal (1, Logged ("TenlogixAds.init without settings"));
		Assert.Equal (2, Logged ("TenlogixAds.getBanner MainMenu"));
		Assert.Equal (2, Logged ("TenlogixAds.getInterestitial MainMenu"));
	}

	[Fact]
	public void MenuEscapeShowsTheExitDialogUntilNoAndYesQuits ()
	{
		// After two presses the dialog is up and only one exit ad has been asked for, so Escape
		// while the dialog shows asks for none. Once No hides it, a single Escape asks again.
		Run ("key Escape", "key Escape");
		Assert.True (Active ("exitDialogue"));
		Assert.False (Active ("play") || Active ("feedback") || Active ("moreapps"));
		Assert.Equal (1, Logged ("TenlogixAds.getExitAd MainMenu"));
		Run ("press MainMenu btn_no");
		Assert.False (Active ("exitDialogue"));
		Assert.True (Active ("play") && Active ("feedback") && Active ("moreapps"));
		Run ("key Escape");
		Assert.Equal (2, Logged ("TenlogixAds.getExitAd MainMenu"));
		Run ("press MainMenu btn_yes");
		Assert.True (Host.quit);
	}

	[Fact]
	public void MenuButtonsMailFeedbackOpenTheStoreAndPlay ()
	{
		Run ("wait 0.1", "press MainMenu feedback", "press MainMenu more_apps", "press MainMenu btn_play", "wait 0.1");
		// The subject is percent-encoded: %20 for each space and %3A for the colon.
		Assert.Equal (1, Logged ("Application.OpenURL mailto:?subject=Animal%20Hospital%3A%20Bus%20Service"));
		Assert.Equal (1, Logged ("Application.OpenURL https://play.google.com/store/apps/developer?id=Renrorex&hl=en"));
		Assert.Equal ("levelselection", Application.loadedLevelName);
	}

	[Fact]
	public void LevelSelectionOpensTheSavedLevelsAndLoadsATappedOpenOne ()
	{
		// With LevelOpen 2, an open level has its collider enabled and its SpriteRenderer hidden,
		// and level 3 is the reverse. A tap on locked level3 therefore leaves the scene unchanged.
		Run ("pref LevelOpen 2", "press MainMenu btn_play", "wait 0.1");
		Assert.True (Get<BoxCollider> ("level2").enabled);
		Assert.False (Get<SpriteRenderer> ("level2").enabled);
		Assert.False (Get<BoxCollider> ("level3").enabled);
		Assert.True (Get<SpriteRenderer> ("level3").enabled);
		Run ("tap level3", "wait 0.1");
		Assert.Equal ("levelselection", Application.loadedLevelName);
		Run ("tap level2", "wait 0.1");
		Assert.Equal ("level2", Application.loadedLevelName);
	}

	[Fact]
	public void LevelButtonsFollowTheFlagOfTheLevelBeforeAndRZeroesThem ()
	{
		// The flag of the level before decides: level01 at 1 shows level02B and hides level02LB,
		// while unset level02 leaves level03 with LB shown.
		Run ("pref level01 1", "press MainMenu btn_play", "wait 0.1");
		Assert.True (Active ("level02B"));
		Assert.False (Active ("level02LB"));
		Assert.False (Active ("level03B"));
		Assert.True (Active ("level03LB"));
		Run ("key R");
		// The -1 default proves that R writes 0 to every key level01 through level10 rather than
		// deleting them, since "00" formats 1 as "01".
		for (int i = 1; i <= 10; i++)
			Assert.Equal (0, PlayerPrefs.GetInt ("level" + i.ToString ("00"), -1));
	}

	[Fact]
	public void ALevelSessionRunsFromMissionStatementToSuccess ()
	{
		Run ("pref LevelOpen 1", "press MainMenu btn_play", "wait 0.1", "tap level1", "wait 0.1");
		Assert.True (Active ("missionStatementDialogue"));
		Assert.Equal ("300/300", Get<TextMesh> ("timeText").text);
		Assert.Equal ("Level 1", Get<TextMesh> ("levelText").text);
		// The timer stays at 300/300 through five seconds of mission statement, so the countdown
		// waits for btn_Play.
		Run ("wait 5");
		Assert.Equal ("300/300", Get<TextMesh> ("timeText").text);
		// The start-call dialog shows between 1.9 and 2.1 seconds after Play, and only the first
		// destination and its minimap icon are lit afterwards.
		Run ("press MainCamera btn_Play", "wait 1.9");
		Assert.False (Active ("missionStatementDialogue"));
		Assert.True (Active ("startCallDialogue"));
		Run ("wait 0.2");
		Assert.False (Active ("startCallDialogue"));
		Assert.True (Active ("destination1") && Active ("miniMapIcon1"));
		Assert.False (Active ("destination2") || Active ("destination4") || Active ("miniMapIcon4"));
		Run ("key Escape");
		Assert.True (Active ("pauseDialogue"));
		// Pausing from Escape stops time, and Resume hides the dialog again.
		Assert.Equal (0, Time.timeScale);
		Run ("press MainCamera btn_Resume", "wait 0.1");
		Assert.False (Active ("pauseDialogue"));
		// Four destinations count as the whole level. Finishing level 1 raises LevelOpen from 1 to
		// 2 and sets the level01 flag that the level buttons read.
		GameSetup.destinationCount = 4;
		Run ("wait 0.1");
		Assert.True (Active ("successDialogue"));
		Assert.Equal (2, PlayerPrefs.GetInt ("LevelOpen"));
		Assert.Equal (1, PlayerPrefs.GetInt ("level01"));
		// Over the session one interstitial is asked for per placement: GamePlay1, Pause and
		// GamePlay.
		Assert.Equal (1, Logged ("TenlogixAds.getInterestitial GamePlay1"));
		Assert.Equal (1, Logged ("TenlogixAds.getInterestitial Pause"));
		Assert.Equal (1, Logged ("TenlogixAds.getInterestitial GamePlay"));
		// Clearing the flag and passing an empty JSON object shows that the network callback sets
		// it again.
		TenlogixAds.tenlogixAdsSdk_initialized = false;
		Setup.NetworkCallSuccess ("{}");
		Assert.True (TenlogixAds.tenlogixAdsSdk_initialized);
		Run ("press MainCamera btn_next", "wait 0.1");
		Assert.Equal ("level2", Application.loadedLevelName);
	}

	[Fact]
	public void DrivingShowsThePadsAndOnFootTheJoystickAndPauseHidesThemAll ()
	{
		Play (1);
		Assert.True (Active ("GasPad") && Active ("GearPad") && Active ("BreakPad") && Get<Rotation> ("ambulance").enabled);
		Assert.False (Active ("MoveJoystick"));
		// Setting switchControl stands for getting out. The next frame swaps the three pads and
		// the steering Rotation for the joystick, and a pause hides the joystick too.
		Setup.switchControl = true;
		Run ("wait 0.1");
		Assert.False (Active ("GasPad") || Active ("GearPad") || Active ("BreakPad") || Get<Rotation> ("ambulance").enabled);
		Assert.True (Active ("MoveJoystick"));
		Run ("key Escape");
		Assert.False (Active ("MoveJoystick"));
	}

	[Fact]
	public void TheAmbulanceTakesDamageParksHandsOverAndEndsTheLevel ()
	{
		Play (1);
		// Together the ground hit and the horse hit leave 95 health, and the health bar fill shows
		// 0.95.
		Run ("hit ambulance Ground", "hit ambulance Horse1", "wait 0.1");
		Assert.Equal (95, Get<AmbPlay> ("ambulance").currentHealth);
		Assert.Equal (0.95f, Get<Image> ("healthBar").fillAmount, 3);
		// Standing in the DoorOpen trigger and pressing OpenDoor cross-fades both door animations.
		Run ("enter ambulance DoorOpen", "press ambulance OpenDoor");
		Assert.True (Get<Animation> ("door1").IsPlaying ("door1Open") && Get<Animation> ("door2").IsPlaying ("door2Open"));
		// By 0.9 seconds at destination1 the ambulance sits at ambParking1 and is kinematic. The
		// doctor appears only between 0.9 and 1.1 seconds, with control switched to him.
		Run ("enter ambulance destination1", "wait 0.9");
		Assert.Equal (Obj ("ambParking1").transform.position, Obj ("ambulance").transform.position);
		Assert.True (Get<Rigidbody> ("ambulance").isKinematic);
		Assert.False (Active ("doctor"));
		Run ("wait 0.2");
		Assert.True (Active ("doctor") && Setup.switchControl);
		// With three destinations done, reaching destination4 brings up the success dialog between
		// 1.9 and 2.1 seconds later.
		GameSetup.destinationCount = 3;
		Run ("wait 0.1", "enter ambulance destination4", "wait 1.9");
		Assert.False (Active ("successDialogue"));
		Run ("wait 0.2");
		Assert.True (Active ("successDialogue"));
	}

	[Fact]
	public void TheDoctorGivesFirstAidAndReachesTheLastSpot ()
	{
		Play (1);
		// The doctor arrives 1.1 seconds after parking. First aid disables the joystick and shows
		// the hurt lion until about 3 seconds, then swaps in healthy lions and an instruction that
		// hides 2 seconds later.
		Run ("enter ambulance destination1", "wait 1.1", "enter doctor destination2");
		Assert.True (Active ("firstAidBtn"));
		Run ("press doctor FirstAid", "wait 2.9");
		Assert.True (Active ("firstAidDialogue") && Active ("hurtLion1"));
		Assert.False (Get<EasyJoystick> ("MoveJoystick").enabled);
		Run ("wait 0.2");
		Assert.True (Active ("freshLion1") && Active ("freshLion2") && Active ("InstructionDialogue"));
		Assert.False (Active ("hurtLion1") || Active ("firstAidDialogue") || Active ("doctorArrow"));
		Run ("wait 2");
		Assert.False (Active ("InstructionDialogue"));
		Assert.True (Get<EasyJoystick> ("MoveJoystick").enabled && Active ("MipMapCamera"));
		Run ("enter doctor destination3");
		Assert.Equal (3, GameSetup.destinationCount);
	}

	[Fact]
	public void HorsesAreSteeredOneByOneAndTheLastEndsTheLevel ()
	{
		Play (1);
		// The first horse is the one being steered, so only the others wander.
		Assert.False (Get<MoveTowards> ("Horse1").enabled);
		Assert.True (Get<MoveTowards> ("Horse2").enabled);
		float x = Obj ("Horse1").transform.position.x;
		// A 60-pixel drag to the right, held for half a second, moves Horse1 more than 2 units
		// along +x.
		Run ("down 400 400", "move 460 400", "wait 0.5", "up");
		Assert.True (Obj ("Horse1").transform.position.x > x + 2);
		// A parked horse snaps to its parking spot and idles. The arrow moves on to the next
		// horse, which then stops wandering.
		Run ("enter Horse1 horseDestination", "wait 0.1");
		Assert.Equal (Obj ("horseParking1").transform.position, Obj ("Horse1").transform.position);
		Assert.True (Get<Animation> ("Horse1").IsPlaying ("Idle03"));
		Assert.False (Active ("horseArrow1"));
		Assert.True (Active ("horseArrow2"));
		Assert.False (Get<MoveTowards> ("Horse2").enabled);
		// In level 1 the third horse to arrive ends the level.
		Run ("enter Horse2 horseDestination", "enter Horse3 horseDestination", "wait 0.1");
		Assert.True (Active ("successDialogue"));
	}

	[Fact]
	public void TheGasPadDrivesTheRearWheels ()
	{
		Play (1);
		// The stub camera maps the screen to the world one to one, so a touch at x 730 presses the
		// GasPad.
		Assert.Equal (730, Obj ("GasPad").transform.position.x);
		Run ("down 730 80", "wait 0.2");
		// By default gas drives only the rear wheels and raises the engine pitch. Releasing it
		// leaves 30 of brake torque on the rear wheels.
		Assert.Equal (600, Get<WheelCollider> ("WheelRL").motorTorque);
		Assert.Equal (600, Get<WheelCollider> ("WheelRR").motorTorque);
		Assert.Equal (0, Get<WheelCollider> ("WheelFL").motorTorque);
		Assert.True (Car.carIdle_audio.pitch > 1.1f);
		Run ("up", "wait 0.1");
		Assert.Equal (0, Get<WheelCollider> ("WheelRL").motorTorque);
		Assert.Equal (30, Get<WheelCollider> ("WheelRL").brakeTorque);
		Run ("tap Horn");
		// PlayOneShot in the stub logs the clip's name, which is how the horn is detected.
		Assert.Equal (1, Logged ("PlayOneShot horn"));
	}

	[Fact]
	public void DraggingTheSteeringWheelSteersTheFrontWheelsWithinItsLock ()
	{
		Play (1);
		// A 90-pixel drag turns the wheel 90, the front wheels steer 5 and the wheel's z reads
		// 270, that is, -90 wrapped. A longer drag stops at 270 with steer 15, keeping 18 degrees
		// of wheel per degree of steer (90/5, 270/15). Releasing centres it again.
		Run ("down 100 100", "move 190 100", "wait 0.1");
		Assert.Equal (90, Car.totalRotation);
		Assert.Equal (5, Get<WheelCollider> ("WheelFL").steerAngle, 3);
		Assert.Equal (5, Obj ("DiskFR").transform.eulerAngles.y, 3);
		Assert.Equal (270, Obj ("SteeringWheel").transform.eulerAngles.z, 3);
		Run ("move 600 100");
		Assert.Equal (270, Car.totalRotation);
		Assert.Equal (15, Car.steer, 3);
		Run ("up", "wait 0.1");
		Assert.Equal (0, Car.totalRotation);
		Assert.Equal (0, Get<WheelCollider> ("WheelFL").steerAngle);
	}

	[Fact]
	public void AnAnimalWalksTowardsItsWaypointTurningSmoothly ()
	{
		Play (1);
		Transform horse = Obj ("Horse2").transform;
		Vector3 start = horse.position;
		Run ("wait 0.1");
		// In 0.1 seconds the horse moves more than 0.4 units, plays Tarsus and gets closer to
		// waypoint1.
		Assert.True (Vector3.Distance (start, horse.position) > 0.4f);
		Assert.True (Get<Animation> ("Horse2").IsPlaying ("Tarsus"));
		Assert.True (Vector3.Distance (horse.position, Obj ("waypoint1").transform.position) < Vector3.Distance (start, Obj ("waypoint1").transform.position));
	}

	[Fact]
	public void AnObjectLooksAtItsTargetEveryFrame ()
	{
		Play (1);
		Obj ("destination1").transform.position = new Vector3 (10, 2, 0);
		Run ("wait 0.1");
		Vector3 forward = Obj ("compass").transform.forward;
		// With destination1 at (10, 2, 0), the compass's forward has x 1 and z 0, so it points
		// along +x.
		Assert.Equal (1, forward.x, 3);
		Assert.Equal (0, forward.z, 3);
	}

	[Fact]
	public void ADragInTheTouchAreaTurnsTheViewSmoothlyAndTheAreaIsDrawn ()
	{
		Play (1);
		Run ("down 300 200", "move 340 200");
		// A 40-pixel drag shows 10 degrees of yaw at once and 30 after a second, and the camera
		// follows. Host.drawn records the touch area, 300 by 200 at (250, 150).
		Assert.Equal (10, Obj ("View").transform.eulerAngles.y, 2);
		Run ("wait 1", "up");
		Assert.Equal (30, Obj ("View").transform.eulerAngles.y, 2);
		Assert.Equal (30, Obj ("ViewCamera").transform.eulerAngles.y, 2);
		Assert.Contains (new Rect (250, 150, 300, 200), Host.drawn);
		Run ("wait 0");
		// After release the drag offset is zero on each of the next two frames.
		Assert.Equal (Vector3.zero, Get<TouchScreenController> ("View").positionDif);
		Run ("wait 0");
		Assert.Equal (Vector3.zero, Get<TouchScreenController> ("View").positionDif);
	}

	/// <summary>
	/// Records the SKU handed to it, so the test can tell when and whether the purchase is
	/// reported.
	/// </summary>
	class Buyer : MonoBehaviour, IinAppPurchaseEvents
	{
		public string bought;

		public void PurchaseSuccessful (string sku)
		{
			bought = sku;
		}
	}

	[Fact]
	public void APurchaseFailsUnpaidAndABoughtItemIsConsumedAndTold ()
	{
		// In this run a purchase is never paid, so the store initialises and the purchase fails
		// with a logged error.
		Run ("wait 0.1", "buy removeads");
		Assert.Equal (1, Logged ("OpenIAB.init com.google.play"));
		Assert.Equal (1, Logged ("purchaseFailedEvent Failed. With Error::Not bought: com.google.play/removeads"));
		Buyer buyer = Obj ("MainMenu").AddComponent<Buyer> ();
		AndroidInAppPurchases.PurchaseItem ("removeads", buyer);
		// The succeeded event alone does not tell the buyer. Only the inventory query that holds
		// the purchase does, and it also consumes the product.
		OpenIABEventManager.purchaseSucceededEvent (new Purchase ("removeads"));
		Assert.Null (buyer.bought);
		OpenIABEventManager.queryInventorySucceededEvent (new Inventory (new Purchase ("removeads")));
		Assert.Equal ("removeads", buyer.bought);
		Assert.Equal (1, Logged ("InAppPurchases::consumeProduct"));
	}
}
