/*
 * Checks the edge cases that the job tests rest on, script by script. These cover LevelOpen
 * clamping, Escape by platform, odd level flags, time-up versus crash, level-specific endings in
 * levels 2, 4 and 5, gears, brakes, four-wheel drive, the speed limit, tilt, pause, engine sound,
 * mouse input, waypoint wrap and the view's limits. Most tests set a public or static field
 * (timePassed, currentHealth, destinationCount, reachCount, rpm) so that one frame reaches the
 * branch.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules and branches the jobs rest on, grouped by script.</summary>
public class RuleTests : GameTest
{
	[Theory]
	[InlineData (0, 1)]
	[InlineData (9, 5)]
	[InlineData (3, 3)]
	public void LevelSelectionKeepsLevelOpenWithinOneToFive (int saved, int kept)
	{
		// A saved 0 becomes 1, 9 becomes 5 and 3 stays. The clamped value is saved back, and
		// exactly that many level colliders are enabled.
		Run ("pref LevelOpen " + saved, "press MainMenu btn_play", "wait 0.1");
		Assert.Equal (kept, PlayerPrefs.GetInt ("LevelOpen"));
		Assert.Equal (kept, Enumerable.Range (1, 5).Count (i => Get<BoxCollider> ("level" + i).enabled));
	}

	[Fact]
	public void LevelSelectionGoesBackWithBackAndWithEscapeOnlyOnAndroid ()
	{
		Run ("press MainMenu btn_play", "wait 0.1", "tap back", "wait 0.1");
		Assert.Equal ("main", Application.loadedLevelName);
		// On WindowsEditor, Escape leaves level selection as it is; on Android it goes back to the
		// menu.
		Run ("platform WindowsEditor", "press MainMenu btn_play", "wait 0.1", "key Escape");
		Assert.Equal ("levelselection", Application.loadedLevelName);
		Run ("platform Android", "key Escape");
		Assert.Equal ("main", Application.loadedLevelName);
	}

	[Fact]
	public void LevelManagerLeavesBothButtonsAloneForOtherFlagValues ()
	{
		// A flag of neither 0 nor 1 touches neither button, so both keep their scene state.
		Run ("pref level01 7", "press MainMenu btn_play", "wait 0.1");
		Assert.True (Active ("level02B") && Active ("level02LB"));
	}

	[Fact]
	public void TimeUpShowsTheTimeUpDialogAndStopsTime ()
	{
		Play (1);
		// Almost no time left runs out within one frame. This brings up the time-up dialog, not
		// the crash one, sets pauseActive, stops time and asks for one GamePlay interstitial.
		Setup.timePassed = 0.01f;
		Run ("wait 0.1");
		Assert.True (Active ("timeUpDialogue") && Setup.pauseActive);
		Assert.False (Active ("crashDialogue"));
		Assert.Equal (0, Time.timeScale);
		Assert.Equal (1, Logged ("TenlogixAds.getInterestitial GamePlay"));
	}

	[Fact]
	public void NoHealthLeftIsACrash ()
	{
		Play (1);
		// With 5 health, one hit on Horse1 leaves none, which counts as a crash rather than a
		// time-up, and time stops.
		Get<AmbPlay> ("ambulance").currentHealth = 5;
		Run ("hit ambulance Horse1", "wait 0.1");
		Assert.True (Setup.isCrashed && Active ("crashDialogue"));
		Assert.False (Active ("timeUpDialogue"));
		Assert.Equal (0, Time.timeScale);
	}

	[Fact]
	public void FinishingNeverLowersLevelOpenAndRestartAndMainLoadTheirScenes ()
	{
		Play (1);
		// Play opened all five levels, so finishing level 1 leaves LevelOpen at 5 instead of
		// lowering it to 2.
		GameSetup.destinationCount = 4;
		Run ("wait 0.1");
		Assert.True (Active ("successDialogue"));
		Assert.Equal (5, PlayerPrefs.GetInt ("LevelOpen"));
		Run ("press MainCamera btn_restart", "wait 0.1");
		Assert.Equal ("level1", Application.loadedLevelName);
		// A restart reloads the same level from its mission statement, with the success dialog
		// gone.
		Assert.True (Active ("missionStatementDialogue"));
		Assert.False (Active ("successDialogue"));
		Run ("press MainCamera btn_main", "wait 0.1");
		Assert.Equal ("main", Application.loadedLevelName);
	}

	[Fact]
	public void TheDoorAndFirstAidButtonsHideWhenLeft ()
	{
		Play (1);
		// Leaving a trigger hides the button that entering it showed.
		Run ("enter ambulance DoorOpen", "exit ambulance DoorOpen");
		Assert.False (Active ("doorOpenBtn"));
		Run ("enter ambulance destination1", "wait 1.1", "enter doctor destination2", "exit doctor destination2");
		Assert.False (Active ("firstAidBtn"));
	}

	[Fact]
	public void InLevel4TheDoctorsLastSpotHandsBackToTheAmbulance ()
	{
		Play (4);
		Run ("enter ambulance destination1", "wait 1.1");
		GameSetup.destinationCount = 2;
		// In level 4 the doctor's last spot shows InstructionDialogue2 at 1.9 seconds. The count
		// reaches 3 only by 2.1 seconds, when the doctor goes, control returns to the ambulance,
		// its body is no longer kinematic and the pads come back.
		Run ("wait 0.1", "enter doctor destination3", "wait 1.9");
		Assert.True (Active ("InstructionDialogue2"));
		Assert.Equal (2, GameSetup.destinationCount);
		Run ("wait 0.2");
		Assert.Equal (3, GameSetup.destinationCount);
		Assert.False (Active ("doctor") || Active ("InstructionDialogue2") || Setup.switchControl);
		Assert.False (Get<Rigidbody> ("ambulance").isKinematic);
		Assert.True (Active ("GasPad"));
	}

	[Fact]
	public void InLevel5TheDestinationFollowsTheCurrentHorseAndHorse5EndsTheLevel ()
	{
		Play (5);
		// In level 5 the horse destination follows the current horse's spot, and with four horses
		// in, Horse5 ends the level.
		Obj ("horseSpot1").transform.position = new Vector3 (5, 0, 5);
		Run ("wait 0.1");
		Assert.Equal (new Vector3 (5, 0, 5), Obj ("horseDestination").transform.position);
		HorsePlay.reachCount = 4;
		Run ("enter Horse5 horseDestination", "wait 0.1");
		Assert.True (Active ("successDialogue"));
	}

	[Fact]
	public void InLevel4Horse5OpensTheTruckDestination ()
	{
		Play (4);
		// In level 4 the fifth horse instead swaps the horse destination for the truck's and
		// switches control.
		HorsePlay.reachCount = 4;
		Run ("enter Horse5 horseDestination");
		Assert.True (Active ("truckDestination") && Setup.switchControl);
		Assert.False (Active ("horseDestination"));
	}

	[Fact]
	public void InLevel2Horse3OnlyCountsAndTheDestinationStays ()
	{
		Play (2);
		Obj ("horseSpot1").transform.position = new Vector3 (5, 0, 5);
		HorsePlay.reachCount = 2;
		// In level 2 the third horse only raises the count to 3. The destination keeps (-40, 0,
		// 40) even though horseSpot1 moved.
		Run ("enter Horse3 horseDestination", "wait 0.1");
		Assert.Equal (3, HorsePlay.reachCount);
		Assert.False (Active ("successDialogue"));
		Assert.Equal (new Vector3 (-40, 0, 40), Obj ("horseDestination").transform.position);
	}

	[Fact]
	public void TheGearPadReversesTheTorqueAndDefaultResetsItsSprite ()
	{
		Play (1);
		// A tap on GearPad selects reverse, so gas gives -600. Default restores the forward
		// sprite.
		Run ("tap GearPad", "down 730 80");
		Assert.Equal ("gearReverse", Get<SpriteRenderer> ("GearPad").sprite.name);
		Assert.Equal (-600, Get<WheelCollider> ("WheelRR").motorTorque);
		Car.Default ();
		Assert.Equal ("gearForward", Get<SpriteRenderer> ("GearPad").sprite.name);
	}

	[Fact]
	public void TheBrakePadBrakesAllWheels ()
	{
		Play (1);
		// The brake pad at x 620 puts 4.5 of brake torque on all four wheels and gives no drive.
		Run ("down 620 80");
		foreach (string wheel in new[] { "WheelFL", "WheelFR", "WheelRL", "WheelRR" })
			Assert.Equal (4.5f, Get<WheelCollider> (wheel).brakeTorque, 3);
		Assert.Equal (0, Get<WheelCollider> ("WheelRR").motorTorque);
	}

	[Fact]
	public void FourWheelDriveFromItsSavedFlagDrivesTheFrontWheelsUntilPaused ()
	{
		// The flag is saved before the level starts, and gas then drives the front wheels as well.
		// Pause(true) takes their torque away.
		Run ("pref fourwheeldrive 1");
		Play (1);
		Run ("down 730 80");
		Assert.Equal (600, Get<WheelCollider> ("WheelFL").motorTorque);
		Car.Pause (true);
		Assert.Equal (0, Get<WheelCollider> ("WheelFL").motorTorque);
	}

	[Fact]
	public void TheWheelsSpinFromTheirRpmAndThereIsNoPowerAboveMaxSpeedEitherWay ()
	{
		Play (1);
		Get<WheelCollider> ("WheelRR").rpm = 500;
		// An rpm of 500 reads as speed 72 and turns the tyre to 50 degrees. The next frame gives
		// no torque at that speed, and rpm -500 does the same in reverse.
		Run ("down 730 80");
		Assert.Equal (72, Car.currentSpeed);
		Assert.Equal (50, Obj ("TyreRR").transform.eulerAngles.x, 2);
		Run ("wait 0");
		Assert.Equal (0, Get<WheelCollider> ("WheelRR").motorTorque);
		Get<WheelCollider> ("WheelRR").rpm = -500;
		Run ("up", "tap GearPad", "down 730 80");
		Assert.Equal (0, Get<WheelCollider> ("WheelRR").motorTorque);
	}

	[Fact]
	public void TiltTurnsTheDisksWhenSteeringIsSaved ()
	{
		// With steering saved, a tilt of 0.5 turns the front disks 10 degrees at the level's
		// start.
		Run ("pref steering 1", "tilt 0.5");
		Play (1);
		Assert.Equal (10, Obj ("DiskFL").transform.eulerAngles.y, 3);
	}

	[Fact]
	public void PauseBrakesAllWheelsAndStopsDriving ()
	{
		Play (1);
		// While paused, gas gives no torque and the front wheels hold 15 of brake torque.
		Car.Pause (true);
		Run ("down 730 80");
		Assert.Equal (15, Get<WheelCollider> ("WheelFL").brakeTorque, 3);
		Assert.Equal (0, Get<WheelCollider> ("WheelRR").motorTorque);
	}

	[Fact]
	public void WithTheEngineSoundStoppedTheGasNoLongerRaisesItsPitch ()
	{
		Play (1);
		// With the engine sound stopped it stays silent, and gas leaves its pitch unchanged.
		Car.SoundStop ();
		float pitch = Car.carIdle_audio.pitch;
		Run ("down 730 80", "wait 0.2");
		Assert.False (Car.carIdle_audio.isPlaying);
		Assert.Equal (pitch, Car.carIdle_audio.pitch);
	}

	[Fact]
	public void OnEditorPlatformsTheMouseDrives ()
	{
		Run ("platform WindowsEditor");
		Play (1);
		// On an editor platform there are no touches, and a mouse press on the gas pad drives the
		// wheels.
		Run ("down 730 80");
		Assert.Equal (0, Input.touchCount);
		Assert.Equal (600, Get<WheelCollider> ("WheelRR").motorTorque);
		Run ("up");
		Assert.Equal (0, Get<WheelCollider> ("WheelRR").motorTorque);
	}

	[Fact]
	public void WhilePausedTheSteeringWheelDoesNothing ()
	{
		Play (1);
		// Escape disables the steering Rotation, so a drag leaves totalRotation at 0.
		Run ("key Escape", "down 100 100", "move 190 100");
		Assert.False (Get<Rotation> ("ambulance").enabled);
		Assert.Equal (0, Car.totalRotation);
	}

	[Fact]
	public void AWanderingAnimalWrapsToItsFirstWaypointAfterTheLast ()
	{
		Play (1);
		Transform horse = Obj ("Horse2").transform, first = Obj ("waypoint1").transform, last = Obj ("waypoint2").transform;
		// With a two-waypoint array and the horse placed on the last waypoint, it heads back
		// toward the first, so the index wraps.
		Get<MoveTowards> ("Horse2").targertArray = new[] { first, last };
		horse.position = first.position;
		Run ("wait 0");
		horse.position = last.position;
		Run ("wait 0", "wait 1");
		Assert.True (Vector3.Distance (horse.position, first.position) < Vector3.Distance (last.position, first.position) - 2);
	}

	[Fact]
	public void TheViewsYawWrapsAtAFullTurnItsPitchStaysWithinItsLimitsAndStunKicksIt ()
	{
		Play (1);
		// After two drags across the touch area the yaw reads 0. A 199-pixel drag down holds the
		// pitch at 60, and Stun(10) moves it to 50.5 in one frame.
		Run ("down 250 200", "move 549 200", "up", "down 250 200", "move 549 200", "up", "wait 0.5");
		Assert.Equal (0, Obj ("View").transform.eulerAngles.y, 1);
		Run ("down 300 150", "move 300 349", "up", "wait 1");
		Assert.Equal (60, Obj ("ViewCamera").transform.eulerAngles.x, 1);
		Get<TouchScreenController> ("View").Stun (10);
		Run ("wait 0");
		Assert.Equal (50.5f, Obj ("ViewCamera").transform.eulerAngles.x, 1);
	}
}
