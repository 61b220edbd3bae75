// Stand-in for Unity's value types and maths (UnityEngine): Vector3, Quaternion, Color, Mathf, Random.
using System;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 right => new Vector3(1, 0, 0);
		public static Vector3 forward => new Vector3(0, 0, 1);
		public float this[int i] {
			// Any index other than 0 or 1 reads or writes z here; Unity throws
			// IndexOutOfRangeException outside 0 to 2.
			get { return i == 0 ? x : i == 1 ? y : z; }
			set { if (i == 0) x = value; else if (i == 1) y = value; else z = value; }
		}
		public float sqrMagnitude => x * x + y * y + z * z;
		public float magnitude => (float)Math.Sqrt(sqrMagnitude);
		public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator *(float d, Vector3 a) => a * d;
		public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
		public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
		public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
		public static Vector3 Reflect(Vector3 direction, Vector3 normal) => direction - 2 * Dot(direction, normal) * normal;
		public override string ToString() { return $"({x:F2}, {y:F2}, {z:F2})"; }
	}

	public struct Quaternion {
		public float x, y, z, w;
		public static Quaternion identity => new Quaternion { w = 1 };
		// Turns forward up or down (about x), then around the vertical (about y).
		public static Quaternion LookRotation(Vector3 forward) {
			double yaw = Math.Atan2(forward.x, forward.z) / 2, pitch = -Math.Atan2(forward.y, Math.Sqrt(forward.x * forward.x + forward.z * forward.z)) / 2;
			return new Quaternion { x = (float)(Math.Cos(yaw) * Math.Sin(pitch)), y = (float)(Math.Sin(yaw) * Math.Cos(pitch)), z = (float)(-Math.Sin(yaw) * Math.Sin(pitch)), w = (float)(Math.Cos(yaw) * Math.Cos(pitch)) };
		}
		public static Vector3 operator *(Quaternion q, Vector3 v) {
			Vector3 u = new Vector3(q.x, q.y, q.z), t = 2 * Vector3.Cross(u, v);
			return v + q.w * t + Vector3.Cross(u, t);
		}
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color green => new Color(0, 1, 0);
		public static Color blue => new Color(0, 0, 1);
		public static Color white => new Color(1, 1, 1);
		public static Color operator *(Color x, Color y) => new Color(x.r * y.r, x.g * y.g, x.b * y.b, x.a * y.a);
		/// <summary>
		/// t is not clamped here, so values outside 0 to 1 extrapolate; Unity's Color.Lerp clamps
		/// t.
		/// </summary>
		public static Color Lerp(Color x, Color y, float t) => new Color(x.r + (y.r - x.r) * t, x.g + (y.g - x.g) * t, x.b + (y.b - x.b) * t, x.a + (y.a - x.a) * t);
		public override string ToString() { return $"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})"; }
	}

	public static class Mathf {
		public static int Clamp(int value, int min, int max) => Math.Min(Math.Max(value, min), max);
		public static float Clamp(float value, float min, float max) => Math.Min(Math.Max(value, min), max);
		public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp(t, 0, 1);
	}

	public static class Random {
		static System.Random draw = new System.Random();
		public static void InitState(int seed) => draw = new System.Random(seed);
		public static int Range(int min, int max) => draw.Next(min, max);
		/// <summary>
		/// NextDouble stays below 1, so max is never returned; Unity's float Range includes max.
		/// </summary>
		public static float Range(float min, float max) => min + (float)draw.NextDouble() * (max - min);
	}
}
