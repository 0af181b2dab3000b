// Stand-in for the Unity engine's physics: a body moves by its velocity, which forces, gravity,
// a constant force and drag change; the ground at y = 0 holds it up. Colliders are spheres (a box
// counts as the sphere of half its largest side); Engine.cs sends the contact messages. No
// rotation from torque, no friction, no bodies pushing each other apart.
using System;

namespace UnityEngine {

	public enum ForceMode {
		Force,
		VelocityChange
	}

	public class Rigidbody : Component {
		public float mass = 1f;
		public float drag;
		public bool isKinematic;
		public bool useGravity = true;
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public Vector3 centerOfMass;

		/// <summary>The force in the body's own axes; a kinematic body ignores forces.</summary>
		public void AddRelativeForce (Vector3 force, ForceMode mode = ForceMode.Force) {
			if (!isKinematic) {
				velocity = velocity + Change (transform.rotation * force, mode);
			}
		}

		public void AddTorque (float x, float y, float z, ForceMode mode) {
			if (!isKinematic) {
				angularVelocity = angularVelocity + Change (new Vector3 (x, y, z), mode);
			}
		}

		Vector3 Change (Vector3 force, ForceMode mode) {
			return mode == ForceMode.VelocityChange ? force : force / mass * Time.deltaTime;
		}

		internal void Step () {
			if (isKinematic) {
				return;
			}
			if (useGravity) {
				velocity.y -= 9.81f * Time.deltaTime;
			}
			ConstantForce constant = GetComponent<ConstantForce> ();
			if (constant != null && constant.enabled) {
				velocity = velocity + constant.force / mass * Time.deltaTime;
			}
			velocity = velocity * Math.Max (0f, 1f - drag * Time.deltaTime);
			Vector3 next = transform.position + velocity * Time.deltaTime;
			if (next.y < 0f) {
				next.y = 0f;
				velocity.y = Math.Max (0f, velocity.y);
			}
			transform.position = next;
		}
	}

	public class ConstantForce : Behaviour {
		public Vector3 force;
	}

	public class Collider : Component {
		public bool enabled = true;
		public bool isTrigger;

		internal virtual float reach { get { return 0f; } }
	}

	public class SphereCollider : Collider {
		public float radius = 0.5f;

		internal override float reach { get { return radius; } }
	}

	public class BoxCollider : Collider {
		public Vector3 size = new Vector3 (1, 1, 1);

		internal override float reach { get { return Math.Max (size.x, Math.Max (size.y, size.z)) / 2f; } }
	}

	public class Collision {
		public GameObject gameObject;
	}
}
