// Stand-in for the Unity engine: objects, components and transforms, written from what src/ calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Object {
		public string name { get; set; }

		/// <summary>Copies a GameObject with its components into the current scene.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			// The cast throws for anything but a GameObject, while Unity's Instantiate also copies
			// a single component.
			var copy = ((GameObject)original).Copy();
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Console.WriteLine("made " + copy.name + " at " + position);
			return copy;
		}

		/// <summary>Takes the object out at the end of the frame.</summary>
		public static void Destroy(Object obj) {
			Engine.doomed.Add(obj);
		}
	}

	public sealed class GameObject : Object {
		public string tag = "Untagged";
		public int layer;
		public Transform transform;
		internal readonly List<Component> components = new List<Component>();
		bool active = true;

		/// <summary>A new object joins the current scene.</summary>
		public GameObject(string name) {
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }

		public void SetActive(bool value) {
			// Only the flag changes: unlike Unity, no OnEnable or OnDisable is sent.
			active = value;
		}

		public T GetComponent<T>() {
			return components.OfType<T>().FirstOrDefault();
		}

		/// <summary>Adds a component; a Transform type (RectTransform) takes the place of the Transform.</summary>
		public T AddComponent<T>() where T : Component, new() {
			var c = new T { gameObject = this };
			if (c is Transform t) {
				t.position = transform.position;
				t.rotation = transform.rotation;
				components[0] = transform = t;
			} else {
				components.Add(c);
			}
			return c;
		}

		public static GameObject FindWithTag(string tag) {
			return Engine.objects.FirstOrDefault(o => o.active && o.tag == tag);
		}

		internal GameObject Copy() {
			var copy = new GameObject(name + "(Clone)") { tag = tag, layer = layer, active = active };
			copy.components.Clear();
			// Components are shallow copies, and only gameObject is pointed at the copy, whereas
			// Unity points a clone's references to its own original at the clone.
			foreach (var c in components) copy.components.Add(c.CopyTo(copy));
			copy.transform = (Transform)copy.components[0];
			return copy;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}

		internal virtual Component CopyTo(GameObject owner) {
			var c = (Component)MemberwiseClone();
			c.gameObject = owner;
			return c;
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	/// <summary>Start, Update, FixedUpdate and OnTrigger* are found by name and called by Engine.</summary>
	public class MonoBehaviour : Behaviour {
		internal bool started;

		public void StartCoroutine(IEnumerator routine) {
			if (routine.MoveNext()) Engine.coroutines.Add((this, routine, Engine.frame));
		}

		internal override Component CopyTo(GameObject owner) {
			var c = (MonoBehaviour)base.CopyTo(owner);
			c.started = false;
			return c;
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;

		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
		}
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * new Vector3(1, 0, 0); } }

		public void Rotate(float x, float y, float z) {
			rotation = rotation * Quaternion.Euler(x, y, z);
		}

		public Vector3 TransformDirection(Vector3 direction) {
			return rotation * direction;
		}
	}

	public class RectTransform : Transform {
		public Vector2 sizeDelta;
	}
}
