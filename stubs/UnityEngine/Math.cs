// Stand-in for the Unity engine's maths types (Vector2, Vector3, Quaternion, Random): only the
// members the game's scripts use. Unity's left-handed axes: x right, y up, z forward.
using System;
using N = System.Numerics;

namespace UnityEngine {

	public struct Vector2 {
		public float x;
		public float y;

		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero { get { return new Vector2 (0, 0); } }
	}

	public struct Vector3 {
		public float x;
		public float y;
		public float z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3 (0, 0, 0); } }
		public static Vector3 forward { get { return new Vector3 (0, 0, 1); } }
		public static Vector3 down { get { return new Vector3 (0, -1, 0); } }

		public float magnitude { get { return (float)Math.Sqrt (x * x + y * y + z * z); } }

		public static float Distance (Vector3 a, Vector3 b) {
			return (a - b).magnitude;
		}

		/// <summary>t is clamped to 0..1, as in Unity.</summary>
		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) {
			t = Math.Clamp (t, 0f, 1f);
			return a + (b - a) * t;
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator * (float d, Vector3 a) { return a * d; }
		public static Vector3 operator / (Vector3 a, float d) { return new Vector3 (a.x / d, a.y / d, a.z / d); }

		internal N.Vector3 ToNumerics () { return new N.Vector3 (x, y, z); }
		internal static Vector3 From (N.Vector3 v) { return new Vector3 (v.X, v.Y, v.Z); }

		public override string ToString () {
			return string.Format (System.Globalization.CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
		}
	}

	/// <summary>A rotation; the maths is System.Numerics', whose rotations match Unity's numbers.</summary>
	public struct Quaternion {
		public float x;
		public float y;
		public float z;
		public float w;

		public Quaternion (float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion (0, 0, 0, 1); } }

		/// <summary>Degrees; Unity turns about z, then x, then y.</summary>
		public static Quaternion Euler (float x, float y, float z) {
			return Axis (0, 1, 0, y) * Axis (1, 0, 0, x) * Axis (0, 0, 1, z);
		}

		public static Quaternion Euler (Vector3 euler) {
			return Euler (euler.x, euler.y, euler.z);
		}

		/// <summary>The rotation whose forward is the direction and whose up is as near the world's up as it can be.</summary>
		public static Quaternion LookRotation (Vector3 forward) {
			N.Vector3 z = forward.ToNumerics ();
			// A direction shorter than about 1e-6 gives the identity here without a message; Unity
			// also gives the identity, but logs that the look rotation vector is zero.
			if (z.LengthSquared () < 1e-12f) {
				return identity;
			}
			z = N.Vector3.Normalize (z);
			N.Vector3 x = N.Vector3.Cross (N.Vector3.UnitY, z);
			x = x.LengthSquared () < 1e-12f ? N.Vector3.UnitX : N.Vector3.Normalize (x);
			N.Vector3 y = N.Vector3.Cross (z, x);
			N.Matrix4x4 m = new N.Matrix4x4 (x.X, x.Y, x.Z, 0, y.X, y.Y, y.Z, 0, z.X, z.Y, z.Z, 0, 0, 0, 0, 1);
			return From (N.Quaternion.Normalize (N.Quaternion.CreateFromRotationMatrix (m)));
		}

		public static Quaternion operator * (Quaternion a, Quaternion b) {
			return From (a.ToNumerics () * b.ToNumerics ());
		}

		public static Vector3 operator * (Quaternion q, Vector3 v) {
			return Vector3.From (N.Vector3.Transform (v.ToNumerics (), q.ToNumerics ()));
		}

		internal static Quaternion Axis (float ax, float ay, float az, float degrees) {
			return From (N.Quaternion.CreateFromAxisAngle (new N.Vector3 (ax, ay, az), degrees * (float)Math.PI / 180f));
		}

		internal static Quaternion Slerp (Quaternion a, Quaternion b, float t) {
			return From (N.Quaternion.Slerp (a.ToNumerics (), b.ToNumerics (), Math.Clamp (t, 0f, 1f)));
		}

		internal Quaternion Inverse () {
			return From (N.Quaternion.Inverse (ToNumerics ()));
		}

		N.Quaternion ToNumerics () { return new N.Quaternion (x, y, z, w); }
		static Quaternion From (N.Quaternion q) { return new Quaternion (q.X, q.Y, q.Z, q.W); }
	}

	public static class Random {
		static readonly System.Random random = new System.Random ();

		/// <summary>An int from min up to, not including, max.</summary>
		public static int Range (int min, int max) {
			return random.Next (min, max);
		}
	}
}
