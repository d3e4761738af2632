// Stand-in for the Unity engine's math types (UnityEngine): only the vector, rotation and colour
// math that the scripts use, computed for real. x is right, y up, z ahead.
using System;

namespace UnityEngine {
	public record struct Vector3(float x, float y, float z) {
		public static Vector3 forward => new Vector3(0, 0, 1);
		public static Vector3 up => new Vector3(0, 1, 0);
		/// <summary>
		/// Any index other than 0 or 1 reads and writes z here; Unity throws for an index outside 0
		/// to 2.
		/// </summary>
		public float this[int axis] {
			get => axis == 0 ? x : axis == 1 ? y : z;
			set {
				if (axis == 0) x = value;
				else if (axis == 1) y = value;
				else z = value;
			}
		}
		internal float magnitude => MathF.Sqrt(x * x + y * y + z * z);
		/// <summary>
		/// A zero vector gives NaN components here; Unity returns a zero vector when the vector is
		/// too small to normalize.
		/// </summary>
		internal Vector3 normalized => this * (1 / magnitude);
		internal static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		internal static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
		public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
	}

	public record struct Quaternion(float x, float y, float z, float w) {
		public static Quaternion identity => new Quaternion(0, 0, 0, 1);
		internal Quaternion normalized {
			get {
				var m = MathF.Sqrt(x * x + y * y + z * z + w * w);
				return new Quaternion(x / m, y / m, z / m, w / m);
			}
		}
		internal static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);
		static Quaternion AngleAxis(float radians, Vector3 axis) {
			var s = MathF.Sin(radians / 2);
			return new Quaternion(axis.x * s, axis.y * s, axis.z * s, MathF.Cos(radians / 2));
		}
		/// <summary>
		/// Turns about y toward the forward direction, then tilts up or down to it; y stays up.
		/// </summary>
		public static Quaternion LookRotation(Vector3 forward) {
			var f = forward.normalized;
			return AngleAxis(MathF.Atan2(f.x, f.z), Vector3.up) * AngleAxis(-MathF.Asin(f.y), new Vector3(1, 0, 0));
		}
		public static Quaternion FromToRotation(Vector3 fromDirection, Vector3 toDirection) {
			var axis = Vector3.Cross(fromDirection, toDirection);
			var w = fromDirection.magnitude * toDirection.magnitude + Vector3.Dot(fromDirection, toDirection);
			return new Quaternion(axis.x, axis.y, axis.z, w).normalized;
		}
		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		public static Vector3 operator *(Quaternion q, Vector3 v) {
			var u = new Vector3(q.x, q.y, q.z);
			var t = Vector3.Cross(u, v) * 2;
			return v + t * q.w + Vector3.Cross(u, t);
		}
		public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##}, {w:0.##})";
	}

	public record struct Color(float r, float g, float b, float a) {
		public static Color red => new Color(1, 0, 0, 1);
		public static Color green => new Color(0, 1, 0, 1);
	}
}
