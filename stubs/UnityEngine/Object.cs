// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour and
// MonoBehaviour, with only the members the game's scripts use. The scene they live in and the
// frames that call them are in Engine.cs.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Object {
		string objectName = "";
		internal bool destroyed;

		public virtual string name {
			get { return objectName; }
			set { objectName = value; }
		}

		/// <summary>A destroyed object compares equal to null and is false, as in Unity.</summary>
		public static bool operator == (Object a, Object b) {
			bool aNull = ReferenceEquals (a, null) || a.destroyed;
			bool bNull = ReferenceEquals (b, null) || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b) { return !(a == b); }

		public static implicit operator bool (Object o) { return o != null; }

		public override bool Equals (object other) { return base.Equals (other); }

		public override int GetHashCode () { return base.GetHashCode (); }

		public override string ToString () { return name + " (" + GetType ().FullName + ")"; }

		public static Object Instantiate (Object original) {
			// Only game objects can be copied here, unlike Unity, where any Object can be
			// instantiated.
			return ((GameObject)original).Clone (true);
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			GameObject copy = ((GameObject)original).Clone (true);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		/// <summary>The game object goes at the end of the frame, or once the delay has passed.</summary>
		public static void Destroy (Object obj, float t = 0f) {
			if (obj != null) {
				// Only whole game objects are removed here, unlike Unity, where destroying a
				// component removes just that component.
				Engine.destroys.Add (new KeyValuePair<Object, float> (obj, Time.time + t));
			}
		}

		public static Object FindObjectOfType (Type type) {
			// Only enabled MonoBehaviours on active objects are searched, so a type such as
			// Rigidbody is never found, unlike Unity.
			return Engine.Behaviours ().FirstOrDefault (b => type.IsInstanceOfType (b));
		}
	}

	public class GameObject : Object {
		bool active = true;
		internal readonly List<Component> components = new List<Component> ();

		public string tag = "Untagged";

		public GameObject (string name) : this (name, true) {
		}

		internal GameObject (string name, bool inScene) {
			this.name = name;
			AddComponent<Transform> ();
			if (inScene) {
				Engine.objects.Add (this);
			}
		}

		public Transform transform { get { return (Transform)components [0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive (bool value) {
			// Only the flag changes here; Unity also calls OnEnable or OnDisable on the object's
			// scripts.
			active = value;
		}

		public T AddComponent<T> () where T : Component {
			return (T)AddComponent (typeof (T));
		}

		public Component AddComponent (Type type) {
			Component component = (Component)Activator.CreateInstance (type);
			component.owner = this;
			components.Add (component);
			return component;
		}

		public T GetComponent<T> () where T : Component {
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T GetComponentInChildren<T> () where T : Component {
			return GetComponentsInChildren<T> ().FirstOrDefault ();
		}

		/// <summary>This object's and its active children's, depth first.</summary>
		public T[] GetComponentsInChildren<T> () where T : Component {
			List<T> found = new List<T> (components.OfType<T> ());
			foreach (Transform child in transform.children) {
				if (child.gameObject.activeInHierarchy) {
					found.AddRange (child.gameObject.GetComponentsInChildren<T> ());
				}
			}
			return found.ToArray ();
		}

		/// <summary>Calls the method on every script of this object; logs an error where none has it.</summary>
		public void SendMessage (string methodName, object value = null) {
			bool received = false;
			foreach (MonoBehaviour script in components.OfType<MonoBehaviour> ().ToList ()) {
				received |= Engine.Call (script, methodName, value, value != null);
			}
			if (!received) {
				Debug.LogError ("SendMessage " + methodName + " has no receiver on " + name);
			}
		}

		public static GameObject Find (string name) {
			// Here the whole name must match, unlike Unity, where a "/" in the name is read as a
			// hierarchy path.
			return Engine.Active ().FirstOrDefault (o => o.name == name);
		}

		public static GameObject FindGameObjectWithTag (string tag) {
			return Engine.Active ().FirstOrDefault (o => o.tag == tag);
		}

		public static GameObject[] FindGameObjectsWithTag (string tag) {
			return Engine.Active ().Where (o => o.tag == tag).ToArray ();
		}

		/// <summary>A copy with copies of every component and child; a root copy is named "(Clone)".</summary>
		internal GameObject Clone (bool root) {
			GameObject copy = new GameObject (root ? name + "(Clone)" : name);
			copy.tag = tag;
			copy.active = active;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			foreach (Component component in components.Skip (1)) {
				Component clone = component.Copy ();
				clone.owner = copy;
				copy.components.Add (clone);
			}
			foreach (Transform child in transform.children) {
				child.gameObject.Clone (false).transform.parent = copy.transform;
			}
			return copy;
		}

		internal void Remove () {
			destroyed = true;
			Engine.objects.Remove (this);
			if (transform.parent != null) {
				transform.parent.children.Remove (transform);
			}
			foreach (Component component in components) {
				component.destroyed = true;
			}
			foreach (Transform child in transform.children.ToList ()) {
				child.gameObject.Remove ();
			}
		}
	}

	public class Component : Object {
		internal GameObject owner;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }

		/// <summary>Unity 4's shortcut for GetComponent&lt;Rigidbody&gt;().</summary>
		public Rigidbody rigidbody { get { return owner.GetComponent<Rigidbody> (); } }

		public T GetComponent<T> () where T : Component { return owner.GetComponent<T> (); }
		public T GetComponentInChildren<T> () where T : Component { return owner.GetComponentInChildren<T> (); }
		public T[] GetComponentsInChildren<T> () where T : Component { return owner.GetComponentsInChildren<T> (); }
		public void SendMessage (string methodName, object value = null) { owner.SendMessage (methodName, value); }

		internal Component Copy () {
			// This is a shallow field copy, so a field that points into the original's hierarchy
			// still points there; Unity's Instantiate repoints such references to the copy.
			return (Component)MemberwiseClone ();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		public void Invoke (string methodName, float time) {
			InvokeRepeating (methodName, time, 0f);
		}

		/// <summary>A rate of 0 calls it once.</summary>
		public void InvokeRepeating (string methodName, float time, float repeatRate) {
			Engine.invokes.Add (new Engine.Invocation { script = this, method = methodName, due = Time.time + time, rate = repeatRate });
		}

		public void CancelInvoke () {
			Engine.invokes.RemoveAll (i => i.script == this);
		}
	}
}
