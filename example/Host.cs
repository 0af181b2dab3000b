/*
 * Builds a small scene of game objects, either a playable level or the lion store, and then drives
 * it with text commands. Level and Store each empty the scene, add the GameManager holder and
 * place the objects the game's scripts look up by name or tag, then return a Host. Store flags its
 * Host so that Status reports the store panel instead of the lion. Do parses one command, sets
 * input or sends a message, steps frames for tap and wait, and answers with Status. Make, Child,
 * Sphere and Runner are the shared builders, and the lookups in Do and Status depend on the names
 * and tags they assign.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Does the engine's part for the game's scripts: builds the level or the store out of the game's
/// classes, as the game's scenes hold them, takes input lines and steps the frames.
/// </summary>
public class Host {

	/// <summary>
	/// Do returns this for an unknown command, a bad whip argument or a caught failure, and Program
	/// prints it at start.
	/// </summary>
	public const string Lines = "lines: stick X Y | tilt X Y | keys H V | tap | wait SECONDS | send OBJECT MESSAGE | timeover | whip on|off";

	/// <summary>
	/// Animator bool names that Status checks; only those now true are listed, in this order, and
	/// any other parameter never shows.
	/// </summary>
	static readonly string[] lionFlags = {"IsIdle", "IsWalk", "IsRun", "IsRunFast", "IsWalkBack", "IsAttack", "IsAttackOnPress",
		"IsLeftTurn", "IsRightTurn", "IsHit", "IsSurprised", "IsDeath", "IsRollingDeath", "IsGameOver"};

	/// <summary>
	/// Set only by Store; it makes Status report the store panel instead of the lion.
	/// </summary>
	bool isStore;

	/// <summary>
	/// The level, as the game's menus start it: touch (factor 2 on a device), tilt (factor 1 on a
	/// device) or keys (factor 1 on a desktop), in the given episode and level.
	/// </summary>
	public static Host Level (string mode, int episode, int level) {
		// Emptying the scene first keeps Find and tag lookups from hitting the previous scene's
		// objects; it also resets input and the frame count.
		Engine.NewScene ();
		// touch gives factor 2 and runs as Android; keys gives factor 1 on LinuxPlayer; tilt, or
		// any other string, gives factor 1 on Android.
		UserPrefs.accelerometerFactor = mode == "touch" ? 2 : 1;
		Application.platform = mode == "keys" ? RuntimePlatform.LinuxPlayer : RuntimePlatform.Android;
		UserPrefs.currentEpisode = episode;
		UserPrefs.currentLevel = level;
		// Placed before anything calls GameManager.Instance, so the singleton found has the
		// AudioSource that ChangeState plays through, which a holder the singleton makes for
		// itself would lack.
		Manager ();

		GameObject lion = Make ("Lion", "Player", 0, 0, 0, typeof (Wheels4Control), typeof (Animator), typeof (Rigidbody),
			typeof (ConstantForce), typeof (PlayMenuRoar));
		// While kinematic, the physics step and AddRelativeForce leave the body alone; drag 1
		// keeps 98% of speed per 0.02 s frame once moving.
		lion.GetComponent<Rigidbody> ().isKinematic = true;
		lion.GetComponent<Rigidbody> ().drag = 1f;
		// Two radius-1 solid spheres touch once their centres are under 2 units apart, which sends
		// OnCollisionEnter both ways.
		Sphere (lion, 1f, false);
		// Child turns these coordinates into offsets, so SplatLeft stays at (-0.5, 0.5, 0) from
		// the lion wherever it goes.
		lion.GetComponent<Wheels4Control> ().bloodSplatPos = new[] {
			Child (lion, Make ("SplatLeft", "Untagged", -0.5f, 0.5f, 0)).transform,
			Child (lion, Make ("SplatTop", "Untagged", 0, 1f, 0)).transform,
			Child (lion, Make ("SplatRight", "Untagged", 0.5f, 0.5f, 0)).transform};
		// LionCamera.SetLionCamera finds this pivot by name.
		Child (lion, Make ("EmptyBody", "Untagged", 0, 0, 0));
		Make ("Main Camera", "MainCamera", 0, 4, -10, typeof (LionCamera));
		// Do's stick command finds this object by its Joystick tag, and Status reads the
		// HealthBar's BarCounter by tag.
		Make ("Joystick", "Joystick", 0, 0, 0, typeof (EasyMobileJoystick));
		Make ("Thumb", "Thumb", 0, 0, 0, typeof (HudMenuListener), typeof (UILabel));
		Make ("HealthBar", "HealthBar", 0, 0, 0, typeof (HudMenuListener));

		// The path holds four points: (0,40), (15,40), (15,10), (0,10). The eat tag counts it as
		// prey in Status.
		GameObject zebra = Runner ("Zebra", "eat", typeof (NavigateAnimals), 0, 12, 100f, new[] {0, 40, 15, 40, 15, 10, 0, 10});
		// Runner names the path object name + "Path", so this finds what it just built.
		zebra.GetComponent<NavigateAnimals> ().wayPoint = GameObject.Find ("ZebraPath");
		GameObject civilian = Runner ("Civilian", "Untagged", typeof (NavigateCivilians), -15, 0, 250f, new[] {-15, 20, -25, 20, -25, 0});
		civilian.GetComponent<NavigateCivilians> ().wayPoint = GameObject.Find ("CivilianPath");
		// This object has no Rigidbody, so it only gets contacts with objects that have one, such
		// as the lion or the runners.
		Sphere (Make ("Deer", "eat", 25, 0, 0, typeof (DeerController), typeof (Animator), typeof (NavMeshAgent)), 1f, false);
		// Trigger spheres of radius 3 meet the lion's radius 1 under 4 units apart: on the z = 0
		// line, the warning fires past x = 10 and the escape past x = 16.
		Sphere (Make ("Escape", "escape", 20, 0, 0, typeof (EscapeController)), 3f, true);
		Sphere (Make ("EscapeWarning", "escapewarning", 14, 0, 0, typeof (EscapeWarning)), 3f, true);
		Sphere (Make ("Tree", "Untagged", -6, 0, 6), 1f, false);
		Sphere (Make ("Hydrint", "Untagged", 6, 0, 6), 1f, false);
		// These objects have no scripts or bodies; a touch sends only the lion an OnCollisionEnter
		// naming them.
		Sphere (Make ("Mine", "mine", -6, 0, -6), 1f, false);

		// The NONE sound means no clip is loaded or played.
		SingeltonBase<GameManager>.Instance.ChangeState (GameManager.SoundState.NONE, GameManager.GameState.GAMEPLAY);
		return new Host ();
	}

	/// <summary>The lion store: three lions on their stands, a camera spot before each, the panel.</summary>
	public static Host Store () {
		Engine.NewScene ();
		Manager ();
		string[] lions = {"MenuBrownLion", "MenuBlackLion", "MenuWhiteLion"};
		Transform[] stands = new Transform[3];
		Transform[] spots = new Transform[3];
		// The stands go at x = -10, 0 and 10; spot i is set 10 units in front of stand i, so both
		// arrays share the same index.
		for (int i = 0; i < 3; i++) {
			stands [i] = Make (lions [i], "Untagged", i * 10 - 10, 0, 10, typeof (PlayMenuRoar)).transform;
			spots [i] = Make ("Spot" + i, "Untagged", i * 10 - 10, 2, 0).transform;
		}
		GameObject button = Make ("PurchaseButton", "Untagged", 0, 0, 0, typeof (UIImageButton), typeof (BoxCollider));
		button.GetComponent<UIImageButton> ().normalSprite = "buy-up";
		// The collider starts off, and StoreListener.buttonActivation turns it on only for a
		// locked lion; Status reports this flag.
		button.GetComponent<BoxCollider> ().enabled = false;
		Child (button, Make ("PurchaseSprite", "Untagged", 0, 0, 0, typeof (UISprite)));
		Make ("Store", "Store", 0, 0, 0, typeof (StoreListener)).GetComponent<StoreListener> ().purchaseBtn = button;

		LionAttributes panel = Make ("vehicleMenuPanel", "vehicleMenuPanel", 0, 0, 0, typeof (LionAttributes)).GetComponent<LionAttributes> ();
		panel.lionNameLabel = Make ("LionName", "Untagged", 0, 0, 0, typeof (UILabel));
		panel.lionCostLabel = Make ("LionCost", "Untagged", 0, 0, 0, typeof (UILabel));
		panel.lionSpeedLabel = Make ("LionSpeed", "Untagged", 0, 0, 0, typeof (UILabel));
		panel.lionWeightLabel = Make ("LionWeight", "Untagged", 0, 0, 0, typeof (UILabel));
		panel.purchaseBtn = button;
		panel.EmptyBox = Make ("EmptyBox", "Untagged", 0, 0, 0);
		panel.CheckedBox = Make ("CheckedBox", "Untagged", 0, 0, 0);

		LionSelectionCamera camera = Make ("Main Camera", "MainCamera", 0, 2, -5, typeof (LionSelectionCamera)).GetComponent<LionSelectionCamera> ();
		camera.lionPositions = stands;
		camera.positions = spots;
		return new Host { isStore = true };
	}

	/// <summary>Does what one input line says, then tells how things stand.</summary>
	public string Do (string line) {
		// Dropping empty entries means repeated spaces don't shift the arguments; an empty line
		// gives no words and falls to the default case.
		string[] words = line.Split (new[] {' '}, StringSplitOptions.RemoveEmptyEntries);
		try {
			switch (words.Length == 0 ? "" : words [0]) {
			case "stick":
				// A missing argument raises IndexOutOfRangeException, and in the store, where
				// there is no Joystick object, a NullReferenceException follows; the catch below
				// handles both.
				GameObject.FindGameObjectWithTag ("Joystick").GetComponent<EasyMobileJoystick> ().position = new Vector2 (Number (words [1]), Number (words [2]));
				break;
			case "tilt":
				Input.acceleration = new Vector3 (Number (words [1]), Number (words [2]), 0);
				break;
			case "keys":
				Input.SetAxis ("Horizontal", Number (words [1]));
				Input.SetAxis ("Vertical", Number (words [2]));
				break;
			case "tap":
				// Tap marks the next frame and Step plays it, so GetMouseButtonDown is true during
				// exactly that frame; at frame 5, tapFrame becomes 6 and Step advances to 6.
				Input.Tap ();
				Engine.Step ();
				break;
			case "wait":
				// Run rounds seconds/0.02: wait 1 plays 50 frames, and wait 0.005 plays none.
				Engine.Run (Number (words [1]));
				break;
			case "send":
				// The object name is every word between the command and the last word, rejoined
				// with single spaces, so send Main Camera SetLionCamera finds "Main Camera".
				GameObject target = GameObject.Find (string.Join (" ", words.Skip (1).Take (words.Length - 2)));
				if (target == null) {
					return "no such object";
				}
				// With no receiver, SendMessage logs an error instead of throwing, so the status
				// still follows.
				target.SendMessage (words [words.Length - 1]);
				break;
			// What the HUD's clock and whip control do, which no script here holds.
			case "timeover":
				SingeltonBase<GameManager>.Instance.ChangeState (GameManager.SoundState.NONE, GameManager.GameState.TIMEOVER);
				break;
			case "whip":
				// A missing argument throws IndexOutOfRangeException, which the catch below turns
				// into a message.
				if (words [1] != "on" && words [1] != "off") {
					return Lines;
				}
				Constants.isWhip = words [1] == "on";
				break;
			default:
				return Lines;
			}
		} catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is NullReferenceException) {
			return "can't do that here; " + Lines;
		}
		return Status ();
	}

	/// <summary>One line: the game state, then the lion's or the store's state.</summary>
	public string Status () {
		GameManager manager = SingeltonBase<GameManager>.Instance;
		string coins = " coins " + UserPrefs.totalCoins;
		if (isStore) {
			GameObject button = GameObject.Find ("PurchaseButton");
			return manager.GetCurrentGameState () + " lion " + UserPrefs.currentVehicle + ": " + Label ("LionName") + ", " + Label ("LionSpeed")
				+ ", " + Label ("LionCost") + (button.GetComponent<BoxCollider> ().enabled ? ", buy button on" : ", buy button off") + coins;
		}
		GameObject lion = GameObject.FindGameObjectWithTag ("Player");
		Animator animator = lion.GetComponent<Animator> ();
		// This prints "-" while null; otherwise episode 2, level 3 reads [1, 2].
		int[,] food = Constants.totalFoodPerLevel;
		return manager.GetCurrentGameState () + " lion " + lion.transform.position + " heading " + Math.Round (Heading (lion.transform))
			+ " flags " + string.Join (",", lionFlags.Where (animator.GetBool)) + coins
			+ " food " + (food == null ? "-" : food [UserPrefs.currentEpisode - 1, UserPrefs.currentLevel - 1].ToString ())
			+ " prey " + GameObject.FindGameObjectsWithTag ("eat").Length
			+ " health " + GameObject.FindGameObjectWithTag ("HealthBar").GetComponent<HudMenuListener> ().BarCounter;
	}

	/// <summary>The compass heading of the object's forward, 0 to 360 degrees.</summary>
	public static float Heading (Transform turned) {
		// Atan2(x, z) gives 0 toward +z and 90 toward +x; adding 360 before the modulo maps a
		// forward of (-1, 0, 0), which is -90, to 270.
		Vector3 forward = turned.rotation * Vector3.forward;
		return ((float)(Math.Atan2 (forward.x, forward.z) * 180 / Math.PI) + 360f) % 360f;
	}

	/// <summary>
	/// A missing object raises NullReferenceException, which Do catches and turns into its message.
	/// </summary>
	public static string Label (string name) {
		return GameObject.Find (name).GetComponent<UILabel> ().text;
	}

	/// <summary>
	/// The invariant culture means 0.5 parses with a dot whatever the machine's locale; bad text
	/// raises FormatException, which Do catches.
	/// </summary>
	static float Number (string word) {
		return float.Parse (word, CultureInfo.InvariantCulture);
	}

	static void Manager () {
		Make ("GameManager", "Untagged", 0, 0, 0, typeof (GameManager), typeof (AudioSource));
	}

	static GameObject Make (string name, string tag, float x, float y, float z, params Type[] components) {
		GameObject made = new GameObject (name);
		made.tag = tag;
		made.transform.position = new Vector3 (x, y, z);
		foreach (Type component in components) {
			made.AddComponent (component);
		}
		return made;
	}

	/// <summary>
	/// The world position is read before parenting and then written as the local position, so the
	/// coordinates given to Make become offsets from the parent.
	/// </summary>
	static GameObject Child (GameObject parent, GameObject child) {
		Vector3 local = child.transform.position;
		child.transform.parent = parent.transform;
		child.transform.localPosition = local;
		return child;
	}

	static void Sphere (GameObject holder, float radius, bool isTrigger) {
		SphereCollider sphere = holder.AddComponent<SphereCollider> ();
		sphere.radius = radius;
		sphere.isTrigger = isTrigger;
	}

	/// <summary>An animal or civilian that runs its waypoint loop (x, z pairs) by forces.</summary>
	static GameObject Runner (string name, string tag, Type script, float x, float z, float mass, int[] loop) {
		// The path starts at the runner's spot; pair k of the loop becomes child Point k at
		// (loop[2k], 0, loop[2k+1]).
		GameObject path = Make (name + "Path", "Untagged", x, 0, z);
		for (int i = 0; i < loop.Length; i += 2) {
			Make ("Point" + i / 2, "Untagged", loop [i], 0, loop [i + 1]).transform.parent = path.transform;
		}
		GameObject runner = Make (name, tag, x, 0, z, script, typeof (Animator), typeof (Rigidbody));
		runner.GetComponent<Rigidbody> ().mass = mass;
		runner.GetComponent<Rigidbody> ().drag = 1f;
		Sphere (runner, 1f, false);
		return runner;
	}
}
