// Stand-in for the Unity engine's services that the game's scripts call: Animator (bool
// parameters only, no animation), NavMeshAgent (no path finding), AudioSource (no audio device: it
// logs what it plays), Resources (loads src/Resources from the output folder), Debug (to stderr),
// Time, Input and Application. Input and the platform are set by the host.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {

	public class Animator : Behaviour {
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool> ();

		public bool GetBool (string name) {
			bool value;
			return bools.TryGetValue (name, out value) && value;
		}

		public void SetBool (string name, bool value) {
			bools [name] = value;
		}
	}

	public class NavMeshAgent : Behaviour {
		/// <summary>Nothing moves an agent here, so there is nothing to stop.</summary>
		public void Stop () {
		}
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		public void PlayOneShot (AudioClip clip) {
			Debug.Log ("sound " + clip.name);
		}
	}

	/// <summary>
	/// A prefab is a text file NAME.prefab, one object a line: name|tag|components separated by
	/// spaces; the first line is the root and the later lines its children. A clip is a blank
	/// NAME.wav. Loaded objects are not in the scene; Instantiate puts copies there.
	/// </summary>
	public static class Resources {
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object> ();

		public static Object Load (string path) {
			Object asset;
			if (!loaded.TryGetValue (path, out asset)) {
				string file = Path.Combine (AppContext.BaseDirectory, "Resources", path);
				if (File.Exists (file + ".prefab")) {
					asset = LoadPrefab (File.ReadAllLines (file + ".prefab"));
				} else if (File.Exists (file + ".wav")) {
					asset = new AudioClip { name = path };
				}
				loaded [path] = asset;
			}
			return asset;
		}

		public static void UnloadUnusedAssets () {
		}

		static GameObject LoadPrefab (string[] lines) {
			GameObject root = null;
			foreach (string line in lines.Where (l => l.Trim () != "")) {
				string[] fields = line.Split ('|');
				GameObject part = new GameObject (fields [0], false);
				part.tag = fields [1];
				foreach (string typeName in fields [2].Split (new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)) {
					part.AddComponent (AppDomain.CurrentDomain.GetAssemblies ().Select (a => a.GetType (typeName)).First (t => t != null));
				}
				if (root == null) {
					root = part;
				} else {
					part.transform.parent = root.transform;
				}
			}
			return root;
		}
	}

	public static class Debug {
		public static void Log (object message) {
			Console.Error.WriteLine (message);
		}

		public static void LogError (object message) {
			Console.Error.WriteLine ("Error: " + message);
		}
	}

	public static class Time {
		/// <summary>Every frame is one fixed step of this length.</summary>
		public static float deltaTime { get { return 0.02f; } }

		public static float time { get { return Engine.frameCount * deltaTime; } }
	}

	public enum RuntimePlatform {
		LinuxPlayer,
		Android,
		IPhonePlayer,
		WindowsEditor,
		OSXEditor
	}

	public static class Application {
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
	}

	public static class Input {
		static readonly Dictionary<string, float> axes = new Dictionary<string, float> ();
		static int tapFrame = -1;

		/// <summary>Set by the host as the device's tilt would be.</summary>
		public static Vector3 acceleration;

		public static float GetAxis (string axisName) {
			float value;
			return axes.TryGetValue (axisName, out value) ? value : 0f;
		}

		/// <summary>True during the frame after the host's Tap.</summary>
		public static bool GetMouseButtonDown (int button) {
			return button == 0 && tapFrame == Engine.frameCount;
		}

		public static void SetAxis (string axisName, float value) {
			axes [axisName] = value;
		}

		public static void Tap () {
			tapFrame = Engine.frameCount + 1;
		}

		internal static void Reset () {
			axes.Clear ();
			acceleration = Vector3.zero;
			tapFrame = -1;
		}
	}
}
