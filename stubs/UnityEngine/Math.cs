// Stand-in for Unity 4's math types (Vector3, Vector2, Rect, Quaternion, Mathf, Random): the members the game calls.
using System;

namespace UnityEngine
{
	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x; this.y = y; this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
		public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
		public static Vector3 right { get { return new Vector3(1f, 0f, 0f); } }

		public float magnitude {
			get { return (float)Math.Sqrt(x * x + y * y + z * z); }
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator / (Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }

		// Turns the direction by spherical interpolation and changes the length linearly; t is clamped to 0..1.
		public static Vector3 Slerp (Vector3 a, Vector3 b, float t) {
			t = Mathf.Clamp01(t);
			float la = a.magnitude, lb = b.magnitude;
			if (la == 0f || lb == 0f) return a + (b - a) * t;
			Vector3 na = a / la, nb = b / lb;
			float dot = Mathf.Clamp(na.x * nb.x + na.y * nb.y + na.z * nb.z, -1f, 1f);
			Vector3 across = nb - na * dot;
			float angle = (float)Math.Acos(dot) * t;
			Vector3 dir = across.magnitude < 1e-6f ? na : na * (float)Math.Cos(angle) + across / across.magnitude * (float)Math.Sin(angle);
			return dir * (la + (lb - la) * t);
		}

		/// <summary>
		/// This prints up to three decimals with trailing zeros dropped, as (1, 0.5, 0); Unity's
		/// Vector3.ToString prints one decimal, as (1.0, 0.5, 0.0).
		/// </summary>
		public override string ToString () {
			return string.Format("({0:0.###}, {1:0.###}, {2:0.###})", x, y, z);
		}
	}

	public struct Vector2 {
		public float x, y;

		public Vector2 (float x, float y) {
			this.x = x; this.y = y;
		}
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height) {
			this.x = x; this.y = y; this.width = width; this.height = height;
		}
	}

	public struct Quaternion {
		public float x, y, z, w;

		public Quaternion (float x, float y, float z, float w) {
			this.x = x; this.y = y; this.z = z; this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

		public static Quaternion AngleAxis (float degrees, Vector3 axis) {
			float half = degrees * Mathf.Deg2Rad / 2f, s = (float)Math.Sin(half) / axis.magnitude;
			return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(half));
		}

		public static Quaternion Inverse (Quaternion q) {
			return new Quaternion(-q.x, -q.y, -q.z, q.w);
		}

		public static Quaternion operator * (Quaternion a, Quaternion b) {
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator * (Quaternion q, Vector3 v) {
			Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0f) * Inverse(q);
			return new Vector3(r.x, r.y, r.z);
		}

		/// <summary>
		/// This prints up to five decimals with trailing zeros dropped; Unity's Quaternion.ToString
		/// prints one decimal each.
		/// </summary>
		public override string ToString () {
			return string.Format("({0:0.#####}, {1:0.#####}, {2:0.#####}, {3:0.#####})", x, y, z, w);
		}
	}

	public static class Mathf {
		public const float Deg2Rad = (float)(Math.PI / 180.0);
		public const float Rad2Deg = (float)(180.0 / Math.PI);

		public static int FloorToInt (float f) { return (int)Math.Floor(f); }
		public static float Clamp (float value, float min, float max) { return Math.Max(min, Math.Min(max, value)); }
		public static float Clamp01 (float value) { return Clamp(value, 0f, 1f); }
	}

	public static class Random {
		static System.Random random = new System.Random();

		// max is excluded, as in Unity.
		public static int Range (int min, int max) { return max > min ? random.Next(min, max) : min; }
		public static float Range (float min, float max) { return min + (float)random.NextDouble() * (max - min); }
	}
}
