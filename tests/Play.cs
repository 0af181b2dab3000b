using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// What the tests share: a scene from the start's builders, input lines as the start takes them,
/// and quick looks into the scene. The engine's log is kept for reading.
/// </summary>
public abstract class Play {
	protected readonly StringWriter log = new StringWriter ();
	Host host;

	protected Play () {
		Console.SetError (log);
		Constants.isWhip = false;
		UserPrefs.totalCoins = 0;
		UserPrefs.currentVehicle = 0;
		UserPrefs.vehicleUnlockArray = new bool[] {true, false, false};
	}

	/// <summary>The level after its first frame.</summary>
	protected void Level (string mode = "touch", int episode = 1, int level = 1) {
		host = Host.Level (mode, episode, level);
		Do ("wait 0.02");
	}

	protected void Store () {
		host = Host.Store ();
		Do ("wait 0.02");
	}

	protected void Do (params string[] lines) {
		foreach (string line in lines) {
			host.Do (line);
		}
	}

	protected static GameObject Find (string name) { return GameObject.Find (name); }
	protected static GameObject Lion { get { return GameObject.FindGameObjectWithTag ("Player"); } }
	protected static Rigidbody Body { get { return Lion.GetComponent<Rigidbody> (); } }
	protected static HudMenuListener Health { get { return Find ("HealthBar").GetComponent<HudMenuListener> (); } }
	protected static GameManager Manager { get { return SingeltonBase<GameManager>.Instance; } }
	protected static float Z { get { return Lion.transform.position.z; } }

	protected static bool Flag (string flag, string holder = "Lion") {
		return Find (holder).GetComponent<Animator> ().GetBool (flag);
	}

	protected static void Near (float expected, float actual, float within = 0.05f) {
		Assert.InRange (actual, expected - within, expected + within);
	}

	protected static void State (GameManager.GameState state) {
		Manager.ChangeState (GameManager.SoundState.NONE, state);
	}

	protected static void Is (GameManager.GameState state, GameManager.SoundState sound) {
		Assert.Equal (state, Manager.GetCurrentGameState ());
		Assert.Equal (sound, Manager.GetSoundState ());
	}

	protected static void Turn (float heading) {
		Lion.transform.rotation = Quaternion.Euler (0, heading, 0);
	}

	/// <summary>Degrees between where the object faces and the point.</summary>
	protected static float Facing (Transform from, Vector3 point) {
		Vector3 forward = from.rotation * Vector3.forward;
		Vector3 to = point - from.position;
		double cos = (forward.x * to.x + forward.y * to.y + forward.z * to.z) / (forward.magnitude * to.magnitude);
		return (float)(Math.Acos (Math.Clamp (cos, -1, 1)) * 180 / Math.PI);
	}

	/// <summary>Puts the lion on the object and plays a frame, so they touch.</summary>
	protected void Meet (string name) {
		Lion.transform.position = Find (name).transform.position;
		Do ("wait 0.02");
	}

	/// <summary>Takes the lion away from all it touches, for a frame.</summary>
	protected void Away () {
		Lion.transform.position = new Vector3 (0, 0, -50);
		Do ("wait 0.02");
	}

	protected static GameObject Add (string name, string tag, Vector3 at, params Type[] parts) {
		GameObject made = new GameObject (name);
		made.tag = tag;
		made.transform.position = at;
		foreach (Type part in parts) {
			made.AddComponent (part);
		}
		return made;
	}

	/// <summary>Makes an object the level does not hold where the lion stands, and plays a frame.</summary>
	protected void Put (string name, string tag = "Untagged") {
		Add (name, tag, Lion.transform.position, typeof (SphereCollider));
		Do ("wait 0.02");
	}
}
