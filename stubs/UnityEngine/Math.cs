// A plain stand-in for the Unity engine: vectors, rotations, random numbers, time and the log.
using System;
using System.Globalization;

namespace UnityEngine {

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public static Vector3 down { get { return new Vector3(0, -1, 0); } }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }

		public static float Distance (Vector3 a, Vector3 b) {
			Vector3 d = a - b;
			return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
		}

		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) {
			return a + (b - a) * Math.Clamp(t, 0, 1);
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b) {
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator * (Vector3 a, float d) {
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public static Vector3 operator / (Vector3 a, float d) {
			return new Vector3(a.x / d, a.y / d, a.z / d);
		}

		public override string ToString () {
			return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
		}
	}

	// Held as its euler angles, in degrees.
	public struct Quaternion {
		internal Vector3 eulerAngles;

		public static Quaternion Euler (Vector3 euler) {
			return new Quaternion { eulerAngles = euler };
		}

		public void SetLookRotation (Vector3 view) {
			double pitch = Math.Atan2(-view.y, Math.Sqrt(view.x * view.x + view.z * view.z));
			eulerAngles = new Vector3((float)(pitch * 180 / Math.PI), (float)(Math.Atan2(view.x, view.z) * 180 / Math.PI), 0);
		}
	}

	public static class Mathf {
		public static float Min (float a, float b) {
			return Math.Min(a, b);
		}

		public static float Max (float a, float b) {
			return Math.Max(a, b);
		}
	}

	public static class Random {
		static System.Random random = new System.Random();

		public static float value {
			get { return (float)random.NextDouble(); }
		}

		public static int Range (int min, int max) {
			return random.Next(min, max);
		}

		public static float Range (float min, float max) {
			return min + (max - min) * value;
		}
	}

	public static class Time {
		/// <summary>
		/// Fixed at 0.02 seconds here, unlike Unity, where deltaTime follows each frame's real
		/// length; every Update and FixedUpdate sees this same step.
		/// </summary>
		public const float deltaTime = 0.02f;
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine(message);
		}

		public static void LogWarning (object message) {
			Console.WriteLine(message);
		}
	}
}
