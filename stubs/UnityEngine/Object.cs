// A plain stand-in for the Unity engine: the scene's objects and components, with only the members the scripts call.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

	public class SerializeField : Attribute {}

	public class HideInInspector : Attribute {}

	public class WaitForSeconds {
		public float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	public class Object {
		public string name;
		internal bool dead;

		public override string ToString () {
			return name;
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			GameObject go = new GameObject(original.name + "(Clone)");
			go.components.Clear();
			foreach (Component c in ((GameObject)original).components) {
				// Components are copied field by field, so a copied field that points at another
				// object of the prefab still points at the prefab's object, unlike Unity, which
				// remaps references inside the copy.
				Component copy = (Component)c.MemberwiseClone();
				copy.gameObject = go;
				go.components.Add(copy);
			}
			go.transform = go.GetComponent<Transform>();
			go.transform.position = position;
			go.transform.localRotation = rotation;
			return go;
		}

		public static void Destroy (Object obj) {
			Engine.destroyed.Add(obj);
		}
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component>();
		public Transform transform;
		public bool activeSelf = true;

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public Renderer renderer {
			get { return GetComponent<Renderer>(); }
		}

		public void SetActive (bool value) {
			// Only the flag changes here; Unity would also call OnEnable or OnDisable on the
			// object's behaviours.
			activeSelf = value;
		}

		public T GetComponent<T> () where T : Component {
			return (T)components.Find(c => c is T);
		}

		public Component AddComponent (Type type) {
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T AddComponent<T> () where T : Component {
			return (T)AddComponent(typeof(T));
		}

		public void SendMessage (string methodName, object value = null) {
			foreach (Component c in components.ToArray()) {
				if (c is MonoBehaviour) {
					Engine.Call(c, methodName, value);
				}
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public Transform transform {
			get { return gameObject.transform; }
		}

		public Renderer renderer {
			get { return GetComponent<Renderer>(); }
		}

		public Collider collider {
			get { return GetComponent<Collider>(); }
		}

		public Rigidbody rigidbody {
			get { return GetComponent<Rigidbody>(); }
		}

		public T GetComponent<T> () where T : Component {
			return gameObject.GetComponent<T>();
		}

		public override string ToString () {
			return gameObject.name + " (" + GetType().Name + ")";
		}
	}

	public class MonoBehaviour : Component {
		internal bool started;

		public void StartCoroutine (IEnumerator routine) {
			Engine.Resume(new Engine.Routine { owner = this, steps = routine });
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Transform parent;
		Vector3 eulerAngles;

		public Vector3 localEulerAngles {
			get { return eulerAngles; }
			set { eulerAngles = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z)); }
		}

		public Quaternion localRotation {
			set { localEulerAngles = value.eulerAngles; }
		}

		public void RotateAround (Vector3 point, Vector3 axis, float angle) {
			double a = angle * Math.PI / 180;
			float cos = (float)Math.Cos(a), sin = (float)Math.Sin(a);
			Vector3 v = position - point, k = axis;
			Vector3 cross = new Vector3(k.y * v.z - k.z * v.y, k.z * v.x - k.x * v.z, k.x * v.y - k.y * v.x);
			float dot = k.x * v.x + k.y * v.y + k.z * v.z;
			position = point + v * cos + cross * sin + k * (dot * (1 - cos));
			localEulerAngles = eulerAngles + axis * angle;
		}

		static float Wrap (float angle) {
			return (angle % 360 + 360) % 360;
		}
	}
}
