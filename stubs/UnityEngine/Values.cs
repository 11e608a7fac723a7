// A stand-in for the Unity engine: its value types and static services, with only the members that
// the game's scripts and its start call.
namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);

		/// <summary>
		/// Here any index other than 0 or 1 means z. Unity throws for an index above 2.
		/// </summary>
		public float this[int i] {
			get => i == 0 ? x : i == 1 ? y : z;
			set {
				if (i == 0) {
					x = value;
				} else if (i == 1) {
					y = value;
				} else {
					z = value;
				}
			}
		}
	}

	public struct Quaternion {
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity => new Quaternion(0, 0, 0, 1);
	}

	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public static class Time {
		public static float time;
	}

	// The start sets which keys are held; the axes are those of Unity's default input settings.
	public static class Input {
		public static System.Collections.Generic.HashSet<string> held = new System.Collections.Generic.HashSet<string>();

		public static bool GetKey(string name) => held.Contains(name);

		public static float GetAxisRaw(string axis) {
			// Unlike Unity's defaults, the arrow keys are ignored, and any axis name other than
			// "Horizontal" reads w and s instead of throwing.
			return axis == "Horizontal" ? Axis("d", "a") : Axis("w", "s");
		}

		static float Axis(string plus, string minus) => (GetKey(plus) ? 1 : 0) - (GetKey(minus) ? 1 : 0);
	}

	public static class Random {
		static System.Random random = new System.Random();

		public static int Range(int min, int max) => random.Next(min, max);
		public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
	}

	public static class Mathf {
		public static float Round(float f) => (float)System.Math.Round(f);
		public static float Log(float f) => (float)System.Math.Log(f);
	}

	public static class Screen {
		/// <summary>
		/// This width is fixed, where Unity reports the real screen's.
		/// </summary>
		public static int width = 960;
	}

	public class GUIStyle {
	}

	// Immediate-mode GUI: what Label and Button draw this frame is kept in Engine.screen.
	public static class GUI {
		public static void DrawTexture(Rect position, Texture2D image) {
		}

		public static void Label(Rect position, string text, GUIStyle style) {
			Engine.screen.Add(text);
		}

		public static bool Button(Rect position, string text, GUIStyle style) {
			Engine.screen.Add("[" + text + "]");
			return text == Engine.click;
		}
	}
}
