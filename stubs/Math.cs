// Stand-in for the Unity engine's math types: y up, z forward, angles in degrees.
using System;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3 (0, 0, 0);
		public static Vector3 up => new Vector3 (0, 1, 0);
		public static Vector3 down => new Vector3 (0, -1, 0);
		public static Vector3 forward => new Vector3 (0, 0, 1);
		public static Vector3 right => new Vector3 (1, 0, 0);
		public float magnitude => (float)Math.Sqrt (x * x + y * y + z * z);
		public void Normalize () { float m = magnitude; this = m > 1e-5f ? this / m : zero; }
		public static float Distance (Vector3 a, Vector3 b) => (a - b).magnitude;
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator * (Vector3 a, float d) => new Vector3 (a.x * d, a.y * d, a.z * d);
		public static Vector3 operator / (Vector3 a, float d) => new Vector3 (a.x / d, a.y / d, a.z / d);
		public static bool operator == (Vector3 a, Vector3 b) => (a - b).magnitude < 1e-5f;
		public static bool operator != (Vector3 a, Vector3 b) => !(a == b);
		public override string ToString () => $"({x:F1}, {y:F1}, {z:F1})";
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion (float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity => new Quaternion (0, 0, 0, 1);
		const float Deg = (float)(180 / Math.PI);

		static Quaternion Axis (Vector3 a, float degrees)
		{
			float h = degrees / Deg / 2, s = (float)Math.Sin (h);
			return new Quaternion (a.x * s, a.y * s, a.z * s, (float)Math.Cos (h));
		}

		// Turns about z, then x, then y, as the engine does.
		public static Quaternion Euler (float x, float y, float z) => Axis (Vector3.up, y) * Axis (Vector3.right, x) * Axis (Vector3.forward, z);
		public static Quaternion Euler (Vector3 e) => Euler (e.x, e.y, e.z);

		// Looks along forward with the world's up kept up.
		public static Quaternion LookRotation (Vector3 forward)
		{
			float m = forward.magnitude;
			if (m < 1e-5f) return identity;
			return Euler ((float)-Math.Asin (forward.y / m) * Deg, (float)Math.Atan2 (forward.x, forward.z) * Deg, 0);
		}

		public Vector3 eulerAngles => new Vector3 (
			Angle (Math.Asin (Math.Clamp (2 * (w * x - y * z), -1, 1))),
			Angle (Math.Atan2 (2 * (w * y + x * z), 1 - 2 * (x * x + y * y))),
			Angle (Math.Atan2 (2 * (w * z + x * y), 1 - 2 * (x * x + z * z))));

		static float Angle (double radians) => (float)((radians * Deg + 360) % 360);

		public static Quaternion Slerp (Quaternion a, Quaternion b, float t)
		{
			t = Mathf.Clamp01 (t);
			float dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
			if (dot < 0) { dot = -dot; b = new Quaternion (-b.x, -b.y, -b.z, -b.w); }
			float ka = 1 - t, kb = t;
			if (dot < 0.9999f) {
				double o = Math.Acos (dot), s = Math.Sin (o);
				ka = (float)(Math.Sin (ka * o) / s);
				kb = (float)(Math.Sin (kb * o) / s);
			}
			var q = new Quaternion (a.x * ka + b.x * kb, a.y * ka + b.y * kb, a.z * ka + b.z * kb, a.w * ka + b.w * kb);
			float n = (float)Math.Sqrt (q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return new Quaternion (q.x / n, q.y / n, q.z / n, q.w / n);
		}

		public static Quaternion operator * (Quaternion a, Quaternion b) => new Quaternion (
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		public static Vector3 operator * (Quaternion q, Vector3 v)
		{
			var r = q * new Quaternion (v.x, v.y, v.z, 0) * new Quaternion (-q.x, -q.y, -q.z, q.w);
			return new Vector3 (r.x, r.y, r.z);
		}
	}

	/// <summary>
	/// Only Min and Clamp01 are here, a small part of Unity's Mathf.
	/// </summary>
	public static class Mathf
	{
		public static float Min (float a, float b) => Math.Min (a, b);
		public static float Clamp01 (float value) => Math.Clamp (value, 0, 1);
	}
}
