// A plain stand-in for the Unity engine: the components, input, GUI and application calls the scripts make.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine {

	public class Texture : Object {}

	public class Material : Object {
		public Texture mainTexture;
	}

	public class Renderer : Component {
		public Material material;
		public bool enabled = true;
	}

	public class Collider : Component {}

	public class Collision {
		public GameObject gameObject;
	}

	public class Rigidbody : Component {
		public Vector3 velocity;

		public void AddForce (Vector3 force) {
			velocity = velocity + force * Time.deltaTime;
		}
	}

	public class Light : Component {
		public float intensity;
	}

	public class AudioSource : Component {
		public void Play () {
			Debug.Log(gameObject.name + " plays");
		}
	}

	// The host sets the axes and the left mouse button between frames.
	public static class Input {
		public static Dictionary<string, float> axes = new Dictionary<string, float>();
		public static bool mouse;
		internal static bool wasMouse;

		public static float GetAxis (string axisName) {
			float value;
			axes.TryGetValue(axisName, out value);
			return value;
		}

		public static bool GetMouseButtonDown (int button) {
			return button == 0 && mouse && !wasMouse;
		}

		public static bool GetMouseButtonUp (int button) {
			return button == 0 && !mouse && wasMouse;
		}
	}

	public static class Application {
		public static void LoadLevel (int index) {
			Engine.nextLevel = index;
		}

		public static void LoadLevel (string name) {
			Engine.nextLevel = Array.IndexOf(Engine.levelNames, name);
		}

		public static void Quit () {
			Engine.quit = true;
		}
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public override string ToString () {
			return string.Format(CultureInfo.InvariantCulture, "({0}, {1}, {2}, {3})", x, y, width, height);
		}
	}

	public static class Screen {
		/// <summary>
		/// The screen is a fixed 1000 by 750 here, unlike Unity, where it follows the window or
		/// display.
		/// </summary>
		public const int width = 1000;
		public const int height = 750;
	}

	// The renderer's stand-in writes what it would draw.
	public static class GUI {
		public static void DrawTexture (Rect position, Texture image) {
			Debug.Log("DrawTexture " + image + " at " + position);
		}
	}
}
