// A plain stand-in for the Unity engine: its loop, on the host's side. The host registers the levels,
// loads the first (built, then its first frame run), sets the input, steps the frames and draws one when asked.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public static class Engine {
		public static List<GameObject> objects = new List<GameObject>();
		public static string[] levelNames;
		public static Action[] levels;
		public static bool quit;
		internal static List<Object> destroyed = new List<Object>();
		internal static int nextLevel = -1;
		static List<Routine> routines = new List<Routine>();
		static float time;
		static int frame;

		internal class Routine {
			public MonoBehaviour owner;
			public IEnumerator steps;
			public float resumeTime;
			public int resumeAfterFrame;
		}

		public static void Load (int index) {
			foreach (GameObject go in objects) {
				go.dead = true;
			}
			objects.Clear();
			routines.Clear();
			destroyed.Clear();
			nextLevel = -1;
			levels[index]();
			Step();
		}

		public static void Run (float seconds) {
			for (int i = 0; i < Math.Round(seconds / Time.deltaTime); i++) {
				Step();
			}
		}

		public static void Step () {
			List<MonoBehaviour> behaviours = Behaviours();
			List<MonoBehaviour> fresh = behaviours.FindAll(b => !b.started);
			foreach (MonoBehaviour b in fresh) {
				b.started = true;
				// Awake runs here, in the first frame after the component was added, unlike Unity,
				// which calls it inside AddComponent.
				Call(b, "Awake");
			}
			foreach (MonoBehaviour b in fresh) {
				Call(b, "Start");
			}
			foreach (MonoBehaviour b in behaviours) {
				Call(b, "FixedUpdate");
			}
			foreach (GameObject go in objects) {
				Rigidbody body = go.GetComponent<Rigidbody>();
				if (body != null) {
					go.transform.position = go.transform.position + body.velocity * Time.deltaTime;
				}
			}
			foreach (MonoBehaviour b in behaviours) {
				Call(b, "Update");
			}
			time += Time.deltaTime;
			frame++;
			foreach (Routine r in routines.ToArray()) {
				// Only destroyed owners drop their coroutines here; Unity also stops them when the
				// owner's object is deactivated.
				if (r.owner.dead || r.owner.gameObject.dead) {
					routines.Remove(r);
				} else if (frame > r.resumeAfterFrame && time >= r.resumeTime - 0.001f) {
					routines.Remove(r);
					Resume(r);
				}
			}
			Input.wasMouse = Input.mouse;
			foreach (Object o in destroyed) {
				o.dead = true;
				if (o is GameObject) {
					objects.Remove((GameObject)o);
				} else {
					((Component)o).gameObject.components.Remove((Component)o);
				}
			}
			destroyed.Clear();
			if (nextLevel >= 0) {
				Load(nextLevel);
			}
		}

		// OnGUI of the live behaviours, then each active object with an enabled Renderer and each active Light.
		public static void Draw () {
			foreach (GameObject go in objects.FindAll(o => o.activeSelf)) {
				go.SendMessage("OnGUI");
			}
			foreach (GameObject go in objects.FindAll(o => o.activeSelf)) {
				Renderer r = go.renderer;
				Light light = go.GetComponent<Light>();
				if (r != null && r.enabled) {
					Debug.Log(go.name + " " + r.material + " at " + go.transform.position);
				}
				if (light != null) {
					Debug.Log(go.name + " intensity " + light.intensity);
				}
			}
		}

		internal static void Resume (Routine r) {
			if (r.steps.MoveNext()) {
				WaitForSeconds wait = r.steps.Current as WaitForSeconds;
				r.resumeTime = time + (wait != null ? wait.seconds : 0);
				r.resumeAfterFrame = frame;
				routines.Add(r);
			}
		}

		internal static void Call (Component c, string methodName, object value = null) {
			MethodInfo m = c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null) {
				m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
			}
		}

		static List<MonoBehaviour> Behaviours () {
			List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
			foreach (GameObject go in objects.FindAll(o => o.activeSelf)) {
				foreach (Component c in go.components) {
					if (c is MonoBehaviour) {
						behaviours.Add((MonoBehaviour)c);
					}
				}
			}
			return behaviours;
		}
	}
}
