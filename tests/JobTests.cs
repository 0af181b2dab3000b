/*
 * Drives whole scenes through scripted input lines and checks each job's outcome by reading
 * animator flags, rigidbody state, positions, headings, coins, sound state and game state. Each
 * test builds a level or the store through Play's helpers, then alternates input and waits with
 * assertions. xUnit makes a new instance per test, so Play's constructor resets the whip flag,
 * coins, current lion and unlock array before every test; coin totals below therefore count up
 * from zero. Expected positions and angles are elapsed time multiplied by the speeds the
 * assertions encode.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Sound = GameManager.SoundState;
using GameState = GameManager.GameState;

/// <summary>One test for each job in shared/jobs.md, in its order.</summary>
public class JobTests : Play {

	[Fact]
	public void TouchMovement () {
		Level ();
		// Turn(180) faces the lion along -Z, so forward moves lower Z and backward moves raise it.
		Turn (180);
		// A 0.05 push stays in the dead band: the lion stays idle and kinematic, so physics cannot
		// move it.
		Do ("stick 0 0.05", "wait 0.5");
		Assert.True (Flag ("IsIdle"));
		Assert.True (Body.isKinematic);
		Do ("stick 0 0.2", "wait 1");
		Assert.True (Flag ("IsWalk"));
		Assert.False (Body.isKinematic);
		Near (-2f, Z);
		// From about -2 to -12 the run covers ten units in one second. The 0.05 sideways part is
		// below the 0.07 needed to turn (see RuleTests), so the line stays straight.
		Do ("stick 0.05 1", "wait 1");
		Assert.True (Flag ("IsRun"));
		Near (-12f, Z);
		// Walking back at -0.5 raises Z by about 1.5 in the second.
		Do ("stick 0 -0.5", "wait 1");
		Assert.True (Flag ("IsWalkBack"));
		Near (-10.5f, Z);
		// Half sideways with a full push turns the heading from 180 to about 205 in one second.
		Do ("stick 0.5 1", "wait 1");
		Near (205f, Host.Heading (Lion.transform), 0.5f);
	}

	[Fact]
	public void TiltMovementAndCalibration () {
		Level ("tilt");
		Do ("tilt 0.5 0.5", "send Lion setAccelerometerReference", "wait 0.02");
		Near (20f, Host.Heading (Lion.transform), 0.5f);
		Turn (180);
		// After calibrating at y 0.5, 0.53125 (0.03125 above) is still idle, 0.625 (0.125 above)
		// walks and 0.75 (0.25 above) runs. These match the tilt band offsets in RuleTests.
		Do ("tilt 0 0.53125", "wait 0.5");
		Assert.True (Flag ("IsIdle"));
		Assert.True (Body.isKinematic);
		Do ("tilt 0 0.625", "wait 1");
		Assert.True (Flag ("IsWalk"));
		// Tilt walking covers about 2.5 units in the second, and running adds 5 more to -7.5. Y
		// 0.4375 (0.0625 below the reference) walks back by only about 0.44.
		Near (-2.5f, Z);
		Do ("tilt 0 0.75", "wait 1");
		Assert.True (Flag ("IsRun"));
		Near (-7.5f, Z);
		Do ("tilt 0 0.4375", "wait 1");
		Assert.True (Flag ("IsWalkBack"));
		Near (-7.0625f, Z);
	}

	[Fact]
	public void KeyboardMovement () {
		Level ("keys");
		Do ("keys -1 0", "wait 0.02");
		Assert.True (Flag ("IsLeftTurn"));
		Near (340f, Host.Heading (Lion.transform), 0.5f);
		Turn (180);
		// Unlike the stick, a 0.05 key value already walks, covering 0.3 units. Full forward then
		// runs 6 units, and full back returns the same 6 to -0.3.
		Do ("keys 0 0.05", "wait 1");
		Assert.True (Flag ("IsWalk"));
		Near (-0.3f, Z);
		Do ("keys 0 1", "wait 1");
		Assert.True (Flag ("IsRun"));
		Near (-6.3f, Z);
		Do ("keys 0 -1", "wait 1");
		Assert.True (Flag ("IsWalkBack"));
		Near (-0.3f, Z);
		// Releasing the keys idles within 0.1 s and makes the body kinematic again.
		Do ("keys 0 0", "wait 0.1");
		Assert.True (Flag ("IsIdle"));
		Assert.True (Body.isKinematic);
		// With the whip on, half right and full forward runs fast. The heading goes from 180 to
		// 200, and the lion covers 9.8 to 10 units in the second from where it stood idle.
		Do ("whip on", "keys 0.5 1", "wait 1");
		Assert.True (Flag ("IsRunFast"));
		Near (200f, Host.Heading (Lion.transform), 0.5f);
		Assert.InRange (Vector3.Distance (Lion.transform.position, new Vector3 (0, 0, -0.3f)), 9.8f, 10f);
	}

	[Fact]
	public void OtherInputModesKeepTheLionIdle () {
		Level ();
		Do ("stick 0 1", "wait 0.2");
		// Changing accelerometerFactor mid-level, with the stick still fully forward, must stop
		// the run.
		UserPrefs.accelerometerFactor = 0;
		// This is captured after the change and compared exactly, so even a tiny drift over the
		// half second fails.
		Vector3 at = Lion.transform.position;
		Do ("wait 0.5");
		Assert.True (Flag ("IsIdle"));
		Assert.False (Flag ("IsRun"));
		Assert.True (Body.isKinematic);
		Assert.Equal (at, Lion.transform.position);
	}

	[Fact]
	public void Attacks () {
		Level ();
		Turn (180);
		// An attack during the run gives 5 up and 7 along -Z, because the lion faces 180.
		Do ("stick 0 1", "wait 0.2", "send Lion AttackOnPress");
		Assert.True (Flag ("IsAttackOnPress"));
		Near (5f, Body.velocity.y);
		Near (-7f, Body.velocity.z);
		// The run flag is off at 0.6 s and back by 0.8 s, with the attack flag cleared.
		Do ("wait 0.6");
		Assert.False (Flag ("IsRun"));
		Do ("wait 0.2");
		Assert.True (Flag ("IsRun"));
		Assert.False (Flag ("IsAttackOnPress"));
		// A plain Attack still shows at 1.1 s and is gone by 1.3 s, after which running resumes.
		Do ("send Lion Attack", "wait 1.1");
		Assert.True (Flag ("IsAttack"));
		Assert.False (Flag ("IsRun"));
		Do ("wait 0.2");
		Assert.False (Flag ("IsAttack"));
		Assert.True (Flag ("IsRun"));
	}

	[Fact]
	public void EatingPreyCompletesTheLevel () {
		Level ();
		// Episode 1 level 1 is index [0, 0], because indices are zero-based (RuleTests reads
		// episode 2 level 3 at [1, 2]). One food means a single kill completes the level.
		Constants.totalFoodPerLevel [0, 0] = 1;
		Do ("stick 0 1", "wait 1", "send Lion AttackOnPress", "wait 0.5");
		Assert.Equal (0, Constants.totalFoodPerLevel [0, 0]);
		// 1.6 s after the kill, the end camera starts with applause and pays 50 coins. The camera
		// is parented to EmptyBody and faces the lion within one degree.
		Do ("wait 1.6");
		Is (GameState.CAMERAROTATION, Sound.APPLAUSESOUND);
		Assert.Equal (50, UserPrefs.totalCoins);
		Transform camera = Find ("Main Camera").transform;
		Assert.Equal (Find ("EmptyBody").transform, camera.parent);
		Assert.InRange (Facing (camera, Lion.transform.position), 0f, 1f);
	}

	[Fact]
	public void StreetObjectsGiveCoins () {
		Level ();
		// The tree pays 10, the hydrant 5 and the dustbin 5, each with its own sound. The Thumb
		// label shows only the latest award.
		Meet ("Tree");
		Assert.Equal (10, UserPrefs.totalCoins);
		Assert.Equal ("+10 Coins", Find ("Thumb").GetComponent<UILabel> ().text);
		Assert.Equal (Sound.TREEFALLINGSOUND, Manager.GetSoundState ());
		Meet ("Hydrint");
		Assert.Equal (15, UserPrefs.totalCoins);
		Assert.Equal ("+5 Coins", Find ("Thumb").GetComponent<UILabel> ().text);
		Assert.Equal (Sound.WATERSOUND, Manager.GetSoundState ());
		// Put creates a bare object named Dustbin, so the name alone is enough to trigger the
		// award.
		Put ("Dustbin");
		Assert.Equal (20, UserPrefs.totalCoins);
		Assert.Equal (Sound.METALSOUND, Manager.GetSoundState ());
	}

	[Fact]
	public void HazardsTakeHealth () {
		Level ();
		// The mine takes one bar to 4 and plays the blast sound while play continues. The AxeMan,
		// also made by name, takes another bar, sets the hit flag and spawns blood.
		Meet ("Mine");
		Assert.Equal (4, Health.BarCounter);
		Is (GameState.GAMEPLAY, Sound.BLASTSOUND);
		Put ("AxeMan");
		Assert.Equal (3, Health.BarCounter);
		Assert.True (Flag ("IsHit"));
		Assert.NotNull (Find ("BloodSplat(Clone)"));
		// An object tagged Bullet takes no bar but ends play with the crash sound.
		Put ("Bullet", "Bullet");
		Assert.Equal (3, Health.BarCounter);
		Is (GameState.CAMERAROTATION, Sound.VEHICLECRASHSOUND);
	}

	[Fact]
	public void GameEndAndEndCamera () {
		Level ();
		// A cone ends play at once: end camera state, crash sound and a kinematic body. The death
		// flag follows within a second.
		Put ("Cone");
		Is (GameState.CAMERAROTATION, Sound.VEHICLECRASHSOUND);
		Assert.True (Body.isKinematic);
		Do ("wait 1");
		Assert.True (Flag ("IsDeath"));
		Do ("wait 9");
		Near (239.4f, Host.Heading (Find ("EmptyBody").transform), 1f);
		Do ("wait 10");
		Near (39.6f, Host.Heading (Find ("EmptyBody").transform), 1f);
		// After the end camera, a tap moves to the crashed state with the fail sound.
		Do ("tap");
		Is (GameState.CRASHED, Sound.LEVELFAILSOUND);
	}

	[Fact]
	public void TimeOver () {
		Level ();
		Do ("stick 0 1", "wait 0.2");
		// Time over takes effect within one frame: the game-over flag is set, the run stops and
		// the joystick is disabled.
		Do ("timeover", "wait 0.02");
		Assert.True (Flag ("IsGameOver"));
		Assert.False (Flag ("IsRun"));
		Assert.False (Find ("Joystick").GetComponent<EasyMobileJoystick> ().enableJoyStick);
	}

	[Fact]
	public void TutorialCallOuts () {
		Level ();
		// The touch callout appears between 1.9 and 2.0 s after the first frame, together with the
		// tutorial design event in the log.
		Do ("wait 1.9");
		Assert.Null (Find ("TouchCallOut(Clone)"));
		Do ("wait 0.1");
		Assert.NotNull (Find ("TouchCallOut(Clone)"));
		Assert.Contains ("Design event GamePlay:Tutorial", log.ToString ());
		// OK advances the tutorial: the radar callout shows and the jump callout does not.
		Do ("send OK OnClick", "wait 0.02");
		Assert.Null (GameObject.FindGameObjectWithTag ("JumpCallOut"));
		Assert.NotNull (GameObject.FindGameObjectWithTag ("RadarCallOut"));
		// On a tilt level, the callout appears as soon as the lion is calibrated, with no wait.
		Level ("tilt");
		Do ("send Lion setAccelerometerReference");
		Assert.NotNull (Find ("TiltCallOut(Clone)"));
		Do ("send OK OnClick", "wait 0.02");
		Assert.Null (GameObject.FindGameObjectWithTag ("WhipCallOut"));
		Assert.NotNull (GameObject.FindGameObjectWithTag ("RunCallOut"));
	}

	[Fact]
	public void PreyRunsItsWaypoints () {
		Level ();
		Do ("wait 0.5");
		GameObject zebra = Find ("Zebra");
		Assert.True (Flag ("IsRun", "Zebra"));
		// After half a second, the zebra runs toward +Z.
		Assert.True (zebra.GetComponent<Rigidbody> ().velocity.z > 0.3f);
		GameObject lion = Lion;
		// The lion is inactive while the path is traced. It is then restored at Z -200, where the
		// zebra idles within a frame.
		lion.SetActive (false);
		// Skip(1) drops ZebraPath's own transform, which GetComponentsInChildren includes; the
		// rest are the waypoints.
		Transform[] points = Find ("ZebraPath").GetComponentsInChildren<Transform> ().Skip (1).ToArray ();
		List<string> aims = new List<string> ();
		// Each frame, the zebra's aim is the first waypoint within one degree of its facing. Only
		// changes are recorded, so the loop stops once the route has come back to Point0, or after
		// 5000 frames.
		for (int frame = 0; frame < 5000 && aims.Count < 5; frame++) {
			Engine.Step ();
			string aim = points.First (p => Facing (zebra.transform, p.position) < 1f).name;
			if (aims.LastOrDefault () != aim) {
				aims.Add (aim);
			}
		}
		Assert.Equal (new[] {"Point0", "Point1", "Point2", "Point3", "Point0"}, aims);
		lion.SetActive (true);
		lion.transform.position = new Vector3 (0, 0, -200);
		Do ("wait 0.02");
		Assert.True (Flag ("IsIdle", "Zebra"));
		Assert.False (Flag ("IsRun", "Zebra"));
	}

	[Fact]
	public void PreyDies () {
		Level ();
		// Meeting the zebra kills it and sets the lion's attack flag. Effects exist by 0.5 s, and
		// the body is removed between 3.9 and 4.1 s after the meet.
		Meet ("Zebra");
		Assert.True (Flag ("IsDeath", "Zebra"));
		Assert.True (Flag ("IsAttack"));
		Do ("wait 0.5");
		Assert.NotNull (Find ("Blood Splash(Clone)"));
		Assert.NotNull (Find ("BloodCrush(Clone)"));
		Do ("wait 3.4");
		Assert.NotNull (Find ("Zebra"));
		Do ("wait 0.2");
		Assert.Null (Find ("Zebra"));
		// The civilian dies on the first meet. Stepping away after 1.3 s and meeting it again
		// brings no attack, and the body is gone about 4.1 s after the first meet.
		Meet ("Civilian");
		Assert.True (Flag ("IsDeath", "Civilian"));
		Do ("wait 1.3");
		Away ();
		Meet ("Civilian");
		Assert.False (Flag ("IsAttack"));
		Do ("wait 2.8");
		Assert.Null (Find ("Civilian"));
	}

	[Fact]
	public void CiviliansRunTheirWaypoints () {
		Level ();
		Do ("wait 0.5");
		GameObject civilian = Find ("Civilian");
		Assert.True (Flag ("IsRun", "Civilian"));
		Assert.False (Flag ("IsWalk", "Civilian"));
		// Index 1 skips CivilianPath itself, so this is the first waypoint, which the civilian
		// must face within one degree.
		Vector3 point = Find ("CivilianPath").GetComponentsInChildren<Transform> () [1].position;
		Assert.InRange (Facing (civilian.transform, point), 0f, 1f);
		Assert.True (civilian.GetComponent<Rigidbody> ().velocity.z > 0.5f);
		// With the lion far away, the civilian keeps running during the end camera state. Back in
		// play, it idles on the next frame.
		Lion.transform.position = new Vector3 (100, 0, 0);
		State (GameState.CAMERAROTATION);
		Do ("wait 0.1");
		Assert.True (Flag ("IsRun", "Civilian"));
		State (GameState.GAMEPLAY);
		Do ("wait 0.02");
		Assert.True (Flag ("IsIdle", "Civilian"));
		Assert.False (Flag ("IsRun", "Civilian"));
	}

	[Fact]
	public void EscapeZone () {
		Level ();
		// The escape zone turns the deer, disables its own collider and ends play with the crash
		// sound.
		Meet ("Escape");
		Assert.True (Flag ("isTurn", "Deer"));
		Assert.False (Find ("Escape").GetComponent<SphereCollider> ().enabled);
		Is (GameState.CAMERAROTATION, Sound.VEHICLECRASHSOUND);
	}

	[Fact]
	public void EscapeWarningShowsACallOut () {
		Level ();
		Do ("wait 2");
		Meet ("EscapeWarning");
		Assert.NotNull (GameObject.FindGameObjectWithTag ("EscapeWarningCallOut"));
		Assert.Null (GameObject.FindGameObjectWithTag ("JoyStickCallOut"));
		Assert.NotNull (GameObject.FindGameObjectWithTag ("RadarCallOut"));
		// The warning callout lasts between 4.9 and 5.0 s.
		Do ("wait 4.9");
		Assert.NotNull (GameObject.FindGameObjectWithTag ("EscapeWarningCallOut"));
		Do ("wait 0.1");
		Assert.Null (GameObject.FindGameObjectWithTag ("EscapeWarningCallOut"));
		Away ();
		Meet ("EscapeWarning");
		Away ();
		Meet ("EscapeWarning");
		Do ("wait 5");
		Assert.Null (GameObject.FindGameObjectWithTag ("EscapeWarningCallOut"));
	}

	[Fact]
	public void PreyMovedByHand () {
		Level ();
		Transform deer = Find ("Deer").transform;
		// runForward disables both zones and the NavMeshAgent, and Z reaches about 17 within a
		// second.
		Do ("send Deer runForward", "wait 1");
		Assert.False (Find ("Escape").GetComponent<SphereCollider> ().enabled);
		Assert.False (Find ("EscapeWarning").GetComponent<SphereCollider> ().enabled);
		Assert.False (deer.GetComponent<NavMeshAgent> ().enabled);
		Near (17f, deer.position.z, 0.4f);
		// turnAndRunAway leaves Z unchanged for its first second, then runs back to about 0 in the
		// next.
		Do ("send Deer turnAndRunAway", "wait 1");
		Near (17f, deer.position.z, 0.4f);
		Do ("wait 1");
		Near (0f, deer.position.z, 0.4f);
		Vector3 alive = deer.position;
		// Death shifts x by only 0.04 within 0.1 s, and a later turnAndRunAway does not move the
		// deer.
		Do ("send Deer Death", "wait 0.1");
		Assert.True (Flag ("isDeath", "Deer"));
		Assert.NotNull (Find ("Blood Splash2(Clone)"));
		Near (alive.x + 0.04f, deer.position.x, 0.001f);
		Vector3 dead = deer.position;
		Do ("send Deer turnAndRunAway", "wait 2");
		Assert.Equal (dead, deer.position);
	}

	[Fact]
	public void LionStoreLabels () {
		// Lion 0 is unlocked by Play's array, so it shows free, a checked box and a disabled
		// purchase button. Lion 2 is locked at 500, and unlocking it changes the label on the next
		// frame.
		Store ();
		LionAttributes panel = Find ("vehicleMenuPanel").GetComponent<LionAttributes> ();
		Assert.Equal ("Asiatic Lion", Host.Label ("LionName"));
		Assert.Equal ("50Km/h", Host.Label ("LionSpeed"));
		Assert.Equal ("free", Host.Label ("LionCost"));
		Assert.True (panel.CheckedBox.activeInHierarchy);
		Assert.False (panel.EmptyBox.activeInHierarchy);
		Assert.False (panel.purchaseBtn.GetComponent<BoxCollider> ().enabled);
		UserPrefs.currentVehicle = 2;
		Do ("wait 0.02");
		Assert.Equal ("African Lion", Host.Label ("LionName"));
		Assert.Equal ("500", Host.Label ("LionCost"));
		Assert.True (panel.EmptyBox.activeInHierarchy);
		Assert.Equal ("unlock-up", Find ("PurchaseSprite").GetComponent<UISprite> ().spriteName);
		Assert.True (panel.purchaseBtn.GetComponent<BoxCollider> ().enabled);
		UserPrefs.vehicleUnlockArray [2] = true;
		Do ("wait 0.02");
		Assert.Equal ("Unlocked", Host.Label ("LionCost"));
	}

	[Fact]
	public void LionStoreCamera () {
		Store ();
		Do ("wait 1");
		Transform camera = Find ("Main Camera").transform;
		Vector3 stand = Find ("MenuBlackLion").transform.position;
		// Distance to Spot1 and angle to MenuBlackLion are taken before the move. Three seconds
		// after MoveNext, both must have more than halved.
		float away = Vector3.Distance (camera.position, Find ("Spot1").transform.position);
		float turned = Facing (camera, stand);
		// MoveNext updates the index, name and purchase collider at once, without waiting for the
		// camera. MoveBack to the owned lion 0 disables purchase again.
		Do ("send Main Camera MoveNext");
		Assert.Equal (1, UserPrefs.currentVehicle);
		Assert.Equal ("White Lion", Host.Label ("LionName"));
		Assert.True (Find ("PurchaseButton").GetComponent<BoxCollider> ().enabled);
		Do ("wait 3");
		Assert.True (Vector3.Distance (camera.position, Find ("Spot1").transform.position) < away / 2);
		Assert.True (Facing (camera, stand) < turned / 2);
		Do ("send Main Camera MoveBack");
		Assert.Equal (0, UserPrefs.currentVehicle);
		Assert.False (Find ("PurchaseButton").GetComponent<BoxCollider> ().enabled);
	}

	[Fact]
	public void LionRoar () {
		Store ();
		Do ("send vehicleMenuPanel PlayRoar");
		Assert.Equal (Sound.APPLAUSEMENU, Manager.GetSoundState ());
	}

	[Fact]
	public void PhysicsMessages () {
		Level ();
		Body.useGravity = false;
		// setGravity keeps gravity on for between 1.9 and 2.1 s, then turns it off.
		Do ("send Lion setGravity");
		Assert.True (Body.useGravity);
		Do ("wait 1.9");
		Assert.True (Body.useGravity);
		Do ("wait 0.2");
		Assert.False (Body.useGravity);
		Manager.ChangeState (Sound.METALSOUND);
		// Jump clears the METALSOUND set just before it to NONE.
		Do ("send Lion Jump");
		Assert.Equal (Sound.NONE, Manager.GetSoundState ());
		// Kinematic is cleared first, then ApplyForce is read as 10.75 up, 5.5 along +Z and a
		// constant force of -100000 on y.
		Body.isKinematic = false;
		Do ("send Lion ApplyForce");
		Near (10.75f, Body.velocity.y);
		Near (5.5f, Body.velocity.z);
		Assert.Equal (-100000f, Lion.GetComponent<ConstantForce> ().force.y);
	}

	[Fact]
	public void AnimationMessages () {
		Level ();
		// Each message sets its flag and clears the one before it. Surprised replaces idle for
		// under 2 s, and bulletHit lasts under 0.5 s before idle returns.
		Do ("send Lion surprised");
		Assert.True (Flag ("IsSurprised"));
		Assert.False (Flag ("IsIdle"));
		Do ("wait 2");
		Assert.False (Flag ("IsSurprised"));
		Do ("send Lion turnLeft");
		Assert.True (Flag ("IsLeftTurn"));
		Do ("send Lion turnRight");
		Assert.True (Flag ("IsRightTurn"));
		Assert.False (Flag ("IsLeftTurn"));
		Do ("send Lion bulletHit");
		Assert.True (Flag ("IsHit"));
		Assert.False (Flag ("IsRightTurn"));
		Do ("wait 0.5");
		Assert.False (Flag ("IsHit"));
		Assert.True (Flag ("IsIdle"));
		// The game-over flag is set by hand, so backToIdle can be seen to clear it.
		Lion.GetComponent<Animator> ().SetBool ("IsGameOver", true);
		Do ("send Lion backToIdle");
		Assert.False (Flag ("IsGameOver"));
	}
}
