/*
 * Probes the thresholds and limits the job tests rest on: stick and tilt band edges, the food
 * count and its single payout, the health bar floor, store index clamping, nearest-object choice,
 * roar cooldowns and first-level-only tutorials. Each test starts from the statics Play's
 * constructor resets.
 */
using UnityEngine;
using Xunit;
using Sound = GameManager.SoundState;
using GameState = GameManager.GameState;

/// <summary>The rules the jobs rest on, at their edges and on their other branches.</summary>
public class RuleTests : Play {

	[Fact]
	public void JoystickAndTiltBandEdges () {
		Level ();
		// Stick bands: 0.2 walks and 0.25 runs. Pulling back, -0.25 still counts as running and
		// -0.3 walks back.
		foreach (string[] step in new[] {
			new[] {"0 0.2", "IsWalk"}, new[] {"0 0.25", "IsRun"}, new[] {"0 -0.25", "IsRun"},
			new[] {"0 -0.3", "IsWalkBack"}, new[] {"0 0", "IsIdle"}}) {
			Do ("stick " + step [0], "wait 0.02");
			Assert.True (Flag (step [1]), step [0]);
		}
		// Sideways dead band: 0.06 keeps the starting heading of 0 for 0.1 s, while 0.07 turns it
		// about 0.35 degrees.
		Do ("stick 0.06 1", "wait 0.1");
		Near (0f, Host.Heading (Lion.transform), 0.01f);
		Do ("stick 0.07 1", "wait 0.1");
		Near (0.35f, Host.Heading (Lion.transform), 0.01f);

		Level ("tilt");
		Do ("send Lion setAccelerometerReference");
		// Offsets from the calibrated tilt: 0.125 walks, 0.25 runs, -0.015625 still runs and
		// -0.03125 walks back. Sideways 0.5 with y 0.0625 is idle.
		foreach (string[] step in new[] {
			new[] {"0 0.125", "IsWalk"}, new[] {"0 0.25", "IsRun"}, new[] {"0 -0.015625", "IsRun"},
			new[] {"0 -0.03125", "IsWalkBack"}, new[] {"0.5 0.0625", "IsIdle"}}) {
			Do ("tilt " + step [0], "wait 0.02");
			Assert.True (Flag (step [1]), step [0]);
		}
		// Idle with this tilt keeps the heading for a frame, but the same sideways tilt with y
		// 0.03125 turns it.
		float heading = Host.Heading (Lion.transform);
		Do ("wait 0.02");
		Assert.Equal (heading, Host.Heading (Lion.transform));
		Do ("tilt 0.5 0.03125", "wait 0.02");
		Assert.NotEqual (heading, Host.Heading (Lion.transform));
	}

	[Fact]
	public void FoodCountAndLevelCompletion () {
		// Episode 2 level 3 is index [1, 2], starting with 12 food.
		Level ("touch", 2, 3);
		Assert.Equal (12, Constants.totalFoodPerLevel [1, 2]);
		// The zebra is not counted here. The deer is counted after stepping away, waiting 2.5 s
		// and attacking.
		Meet ("Zebra");
		Assert.Equal (12, Constants.totalFoodPerLevel [1, 2]);
		Lion.transform.position = new Vector3 (0, 0, -50);
		Do ("wait 2.5", "send Lion Attack");
		Meet ("Deer");
		Assert.Equal (11, Constants.totalFoodPerLevel [1, 2]);
		// A count of 1 makes this deer the last one. The 50 coins are paid once, and a later
		// GameLevelComplete adds nothing.
		Constants.totalFoodPerLevel [1, 2] = 1;
		Lion.transform.position = new Vector3 (0, 0, -50);
		Do ("wait 2.5", "send Lion Attack");
		Meet ("Deer");
		Assert.Equal (0, Constants.totalFoodPerLevel [1, 2]);
		Do ("wait 1.6");
		Assert.Equal (50, UserPrefs.totalCoins);
		Do ("send Lion GameLevelComplete", "wait 2");
		Assert.Equal (50, UserPrefs.totalCoins);
		Do ("tap");
		Is (GameState.LEVELCOMPLETE, Sound.LEVELSUCCESSSOUND);
		Assert.False (Find ("Joystick").GetComponent<EasyMobileJoystick> ().enableJoyStick);
	}

	[Fact]
	public void HealthBarLimits () {
		Level ();
		// The first drum takes one bar with play continuing. The second leaves 4 bars but ends
		// play.
		Put ("OilDrum");
		Assert.Equal (4, Health.BarCounter);
		Assert.Equal (GameState.GAMEPLAY, Manager.GetCurrentGameState ());
		Put ("OilDrum");
		Assert.Equal (4, Health.BarCounter);
		Assert.Equal (GameState.CAMERAROTATION, Manager.GetCurrentGameState ());
	}

	[Fact]
	public void StoreIndexIsClampedAtBothEnds () {
		Store ();
		// MoveBack at 0 stays at 0, and three MoveNext calls stop at 2, the last lion.
		Do ("send Main Camera MoveBack");
		Assert.Equal (0, UserPrefs.currentVehicle);
		Do ("send Main Camera MoveNext", "send Main Camera MoveNext", "send Main Camera MoveNext");
		Assert.Equal (2, UserPrefs.currentVehicle);
		Assert.Equal ("African Lion", Host.Label ("LionName"));
		Do ("send Main Camera MoveBack");
		Assert.Equal (1, UserPrefs.currentVehicle);
	}

	[Fact]
	public void NearestPreyAndTriggerAreChosen () {
		Level ();
		// runForward disables only the new escape collider at x -10 and leaves the level's Escape
		// on. Meeting Escape then turns the new deer, not the old one.
		GameObject nearEscape = Add ("Escape2", "escape", new Vector3 (-10, 0, 0), typeof (SphereCollider));
		Do ("send Deer runForward");
		Assert.False (nearEscape.GetComponent<SphereCollider> ().enabled);
		Assert.True (Find ("Escape").GetComponent<SphereCollider> ().enabled);
		Add ("Deer2", "eat", new Vector3 (20, 0, 3), typeof (DeerController), typeof (Animator));
		Meet ("Escape");
		Assert.True (Flag ("isTurn", "Deer2"));
		Assert.False (Flag ("isTurn", "Deer"));
	}

	[Fact]
	public void RoarPlaysOnceUntilReset () {
		Store ();
		// This lion's roar sets no sound state.
		Do ("send MenuBlackLion RoarSound");
		Assert.Equal (Sound.NONE, Manager.GetSoundState ());
		// Roar cooldowns are 4 s in the store (silent at 3.9, plays at 4.0) and 3.5 s in a level
		// (silent at 3.4, plays at 3.5).
		RoarsAgainAfter ("MenuBrownLion", "3.9");
		Level ();
		RoarsAgainAfter ("Lion", "3.4");
	}

	/// <summary>A roar, none a little before the reset, then one just after it.</summary>
	void RoarsAgainAfter (string lion, string silentSeconds) {
		Do ("send " + lion + " RoarSound");
		Assert.Equal (Sound.APPLAUSEMENU, Manager.GetSoundState ());
		// Resetting to NONE lets the next roar show as a fresh change.
		Manager.ChangeState (Sound.NONE);
		Do ("wait " + silentSeconds, "send " + lion + " RoarSound");
		Assert.Equal (Sound.NONE, Manager.GetSoundState ());
		Do ("wait 0.1", "send " + lion + " RoarSound");
		Assert.Equal (Sound.APPLAUSEMENU, Manager.GetSoundState ());
	}

	[Fact]
	public void TutorialOnlyOnTheFirstLevel () {
		// Neither callout nor design event appears outside episode 1 level 1, for touch or for a
		// calibrated tilt level.
		Level ("touch", 1, 2);
		Do ("wait 2.5");
		Assert.Null (Find ("TouchCallOut(Clone)"));
		Level ("tilt", 2, 1);
		Do ("send Lion setAccelerometerReference");
		Assert.Null (Find ("TiltCallOut(Clone)"));
		Assert.DoesNotContain ("GamePlay:Tutorial", log.ToString ());
	}
}
