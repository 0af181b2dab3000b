// Stand-in for the Unity engine's player loop, and the calls a host needs to use it: NewScene
// empties the scene, Step plays one frame, Run plays frames for a while. A frame, as Unity plays
// it: Start for scripts that have not started, FixedUpdate, one physics step, contact messages,
// Update, due Invokes, LateUpdate, then due Destroys. Inactive objects and disabled scripts get
// no calls. An exception in a script is logged and the frame goes on, as in Unity.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public static class Engine {
		internal class Invocation {
			public MonoBehaviour script;
			public string method;
			public float due;
			public float rate;
		}

		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<Invocation> invokes = new List<Invocation> ();
		internal static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>> ();
		static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>> ();

		public static int frameCount { get; private set; }

		public static void NewScene () {
			foreach (GameObject old in objects.ToList ()) {
				old.Remove ();
			}
			invokes.Clear ();
			destroys.Clear ();
			touching.Clear ();
			frameCount = 0;
			Input.Reset ();
		}

		public static void Run (float seconds) {
			for (int i = 0; i < Math.Round (seconds / Time.deltaTime); i++) {
				Step ();
			}
		}

		public static void Step () {
			frameCount++;
			foreach (MonoBehaviour script in Behaviours ().Where (b => !b.started)) {
				script.started = true;
				Call (script, "Start");
			}
			Message ("FixedUpdate");
			foreach (Rigidbody body in Active ().SelectMany (o => o.components.OfType<Rigidbody> ()).ToList ()) {
				body.Step ();
			}
			Contacts ();
			Message ("Update");
			for (Invocation due = NextDue (); due != null; due = NextDue ()) {
				if (due.rate > 0f) {
					due.due += due.rate;
				} else {
					invokes.Remove (due);
				}
				if (Alive (due.script) && !Call (due.script, due.method)) {
					Debug.LogError ("Invoke: no method " + due.method + " on " + due.script);
				}
			}
			Message ("LateUpdate");
			foreach (KeyValuePair<Object, float> destroy in destroys.Where (d => d.Value <= Time.time + 1e-4f).ToList ()) {
				destroys.Remove (destroy);
				((GameObject)destroy.Key).Remove ();
			}
		}

		internal static IEnumerable<GameObject> Active () {
			return objects.Where (o => o.activeInHierarchy);
		}

		internal static List<MonoBehaviour> Behaviours () {
			return Active ().SelectMany (o => o.components.OfType<MonoBehaviour> ()).Where (b => b.enabled).ToList ();
		}

		static bool Alive (MonoBehaviour script) {
			return !script.destroyed && script.enabled && script.gameObject.activeInHierarchy;
		}

		static Invocation NextDue () {
			return invokes.Where (i => i.due <= Time.time + 1e-4f).OrderBy (i => i.due).FirstOrDefault ();
		}

		static void Message (string methodName) {
			foreach (MonoBehaviour script in Behaviours ().Where (b => b.started)) {
				if (Alive (script)) {
					Call (script, methodName);
				}
			}
		}

		/// <summary>Every pair of enabled colliders that starts to overlap, one of them on a body.</summary>
		static void Contacts () {
			List<Collider> colliders = Active ().SelectMany (o => o.components.OfType<Collider> ()).Where (c => c.enabled).ToList ();
			HashSet<Tuple<Collider, Collider>> now = new HashSet<Tuple<Collider, Collider>> ();
			for (int i = 0; i < colliders.Count; i++) {
				for (int j = i + 1; j < colliders.Count; j++) {
					Collider a = colliders [i];
					Collider b = colliders [j];
					if (a.gameObject == b.gameObject || (a.rigidbody == null && b.rigidbody == null)
						|| Vector3.Distance (a.transform.position, b.transform.position) >= a.reach + b.reach) {
						continue;
					}
					Tuple<Collider, Collider> pair = Tuple.Create (a, b);
					now.Add (pair);
					if (touching.Contains (pair)) {
						continue;
					}
					if (a.isTrigger || b.isTrigger) {
						Contact (a.gameObject, "OnTriggerEnter", b);
						Contact (b.gameObject, "OnTriggerEnter", a);
					} else {
						Contact (a.gameObject, "OnCollisionEnter", new Collision { gameObject = b.gameObject });
						Contact (b.gameObject, "OnCollisionEnter", new Collision { gameObject = a.gameObject });
					}
				}
			}
			touching = now;
		}

		static void Contact (GameObject target, string methodName, object other) {
			foreach (MonoBehaviour script in target.components.OfType<MonoBehaviour> ().ToList ()) {
				if (Alive (script)) {
					Call (script, methodName, other, true);
				}
			}
		}

		/// <summary>Calls the script's method of that name, of any access; false where it has none.</summary>
		internal static bool Call (MonoBehaviour script, string methodName, object value = null, bool withValue = false) {
			MethodInfo[] methods = script.GetType ().GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.Where (m => m.Name == methodName && m.GetParameters ().Length <= (withValue ? 1 : 0)).ToArray ();
			MethodInfo method = methods.OrderByDescending (m => m.GetParameters ().Length).FirstOrDefault ();
			if (method == null) {
				return false;
			}
			try {
				method.Invoke (script, method.GetParameters ().Length == 1 ? new[] { value } : null);
			} catch (TargetInvocationException e) {
				Debug.LogError (e.InnerException);
			}
			return true;
		}
	}
}
