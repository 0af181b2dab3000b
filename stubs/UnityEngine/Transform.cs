// Stand-in for the Unity engine's Transform: position and rotation in world and local space, a
// parent that children follow (no scale), and the moves the game's scripts make.
using System.Collections.Generic;

namespace UnityEngine {

	public class Transform : Component {
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform> ();

		public Vector3 localPosition = Vector3.zero;
		public Quaternion localRotation = Quaternion.identity;

		/// <summary>Setting it keeps the world position and rotation, as in Unity.</summary>
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 worldPosition = position;
				Quaternion worldRotation = rotation;
				if (parentTransform != null) {
					parentTransform.children.Remove (this);
				}
				parentTransform = value;
				if (value != null) {
					value.children.Add (this);
				}
				position = worldPosition;
				rotation = worldRotation;
			}
		}

		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.TransformPoint (localPosition); }
			set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint (value); }
		}

		public Quaternion rotation {
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : parentTransform.rotation.Inverse () * value; }
		}

		public Vector3 TransformPoint (Vector3 point) {
			return position + rotation * point;
		}

		public Vector3 TransformPoint (float x, float y, float z) {
			return TransformPoint (new Vector3 (x, y, z));
		}

		public Vector3 InverseTransformPoint (Vector3 point) {
			return rotation.Inverse () * (point - position);
		}

		/// <summary>Moves along the object's own axes.</summary>
		public void Translate (Vector3 translation) {
			position = position + rotation * translation;
		}

		public void Translate (float x, float y, float z) {
			Translate (new Vector3 (x, y, z));
		}

		/// <summary>Turns about the object's own axes, by degrees.</summary>
		public void Rotate (Vector3 eulerAngles) {
			localRotation = localRotation * Quaternion.Euler (eulerAngles);
		}

		public void Rotate (float xAngle, float yAngle, float zAngle) {
			Rotate (new Vector3 (xAngle, yAngle, zAngle));
		}

		public void LookAt (Transform target) {
			rotation = Quaternion.LookRotation (target.position - position);
		}
	}
}
