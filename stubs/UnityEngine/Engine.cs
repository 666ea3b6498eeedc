// Stand-in for the Unity engine: the host's side of it, not engine API. The program that plays
// Unity's part (example/) registers how each scene is built, says what is held and what touches in
// the next frame, and runs the frames here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public static class Engine {
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
		internal static List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> doomed = new List<Object>();
		internal static readonly List<(MonoBehaviour owner, IEnumerator routine, int frame)> coroutines = new List<(MonoBehaviour, IEnumerator, int)>();
		internal static Dictionary<string, float> held = new Dictionary<string, float>(), heldBefore = new Dictionary<string, float>();
		static readonly List<(GameObject, GameObject)> touching = new List<(GameObject, GameObject)>();
		static Dictionary<(GameObject, GameObject), (Collider, Collider)> contacts = new Dictionary<(GameObject, GameObject), (Collider, Collider)>();
		static string requested;

		public static string scene { get; private set; }
		public static int frame { get; private set; }
		public static bool quit { get; internal set; }

		public static void AddScene(string name, Action build) { scenes[name] = build; }

		public static void AddLayer(string name) {
			if (!LayerMask.names.Contains(name)) LayerMask.names.Add(name);
		}

		/// <summary>Keeps a new object out of the scene; it gets no calls until Instantiate copies it in.</summary>
		public static GameObject Prefab(GameObject go) {
			objects.Remove(go);
			return go;
		}

		/// <summary>The scene's objects of that name.</summary>
		public static IEnumerable<GameObject> Named(string name) {
			return objects.Where(o => o.name == name).ToList();
		}

		/// <summary>A button, key or axis held in the next frame; a button or key is held at 1.</summary>
		public static void Hold(string name, float value = 1) { held[name] = value; }

		/// <summary>Two objects touching in the next frame.</summary>
		public static void Touch(GameObject a, GameObject b) { touching.Add((a, b)); }

		/// <summary>Starts a run: time, input and contacts anew, then the named scene.</summary>
		public static void Open(string name) {
			frame = 0;
			quit = false;
			Time.timeScale = 1;
			held.Clear();
			heldBefore.Clear();
			touching.Clear();
			Load(name);
		}

		internal static void Request(string name) {
			if (scenes.ContainsKey(name)) requested = name;
			else Console.WriteLine("error: no scene named '" + name + "'");
		}

		static void Load(string name) {
			objects = new List<GameObject>();
			contacts.Clear();
			coroutines.Clear();
			doomed.Clear();
			requested = null;
			scene = name;
			Console.WriteLine("scene " + name);
			scenes[name]();
		}

		/// <summary>One frame of 0.02 s.</summary>
		public static void Frame() {
			frame++;
			foreach (var b in Live(false)) {
				b.started = true;
				Send(b, "Start");
			}
			if (Time.timeScale > 0) {
				Time.deltaTime = 0.02f;
				foreach (var b in Live(true)) Send(b, "FixedUpdate");
				foreach (var agent in Active<NavMeshAgent>()) agent.Step();
				Contacts();
			}
			Time.deltaTime = 0.02f * Time.timeScale;
			foreach (var b in Live(true)) Send(b, "Update");
			foreach (var c in coroutines.ToList())
				if (c.frame < frame && objects.Contains(c.owner.gameObject) && c.owner.gameObject.activeSelf && !c.routine.MoveNext())
					coroutines.Remove(c);
			foreach (var animation in Active<Animation>()) animation.Advance();
			foreach (var obj in doomed.ToList()) {
				if (obj is GameObject go && objects.Remove(go)) Console.WriteLine("destroyed " + go.name);
				if (obj is Component c) c.gameObject.components.Remove(c);
			}
			doomed.Clear();
			if (requested != null) Load(requested);
			heldBefore = held;
			held = new Dictionary<string, float>();
			touching.Clear();
		}

		static IEnumerable<T> Active<T>() where T : Behaviour {
			return objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<T>()).Where(b => b.enabled).ToList();
		}

		/// <summary>Enabled behaviours of active objects, read as the loop reaches them.</summary>
		static IEnumerable<MonoBehaviour> Live(bool started) {
			foreach (var go in objects.ToList())
				foreach (var b in go.components.OfType<MonoBehaviour>().ToList())
					if (go.activeSelf && b.enabled && b.started == started && objects.Contains(go)) yield return b;
		}

		static void Send(MonoBehaviour b, string message, params object[] args) {
			var key = (b.GetType(), message);
			if (!messages.TryGetValue(key, out var method))
				messages[key] = method = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			method?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		static void SendAll(GameObject go, string message, Collider other) {
			foreach (var b in go.components.OfType<MonoBehaviour>().ToList())
				if (go.activeSelf && b.enabled && objects.Contains(go)) Send(b, message, other);
		}

		static Collider ColliderOf(GameObject go) {
			return objects.Contains(go) && go.activeSelf ? go.components.OfType<Collider>().FirstOrDefault(c => c.enabled) : null;
		}

		/// <summary>Enter when a pair starts to touch, Stay each step after, Exit when it stops.</summary>
		static void Contacts() {
			var now = new Dictionary<(GameObject, GameObject), (Collider, Collider)>();
			foreach (var (a, b) in touching) {
				Collider ca = ColliderOf(a), cb = ColliderOf(b);
				if (ca != null && cb != null && a != b && !now.ContainsKey((b, a))) now[(a, b)] = (ca, cb);
			}
			foreach (var pair in now) {
				string message = contacts.ContainsKey(pair.Key) ? "OnTriggerStay" : "OnTriggerEnter";
				SendAll(pair.Key.Item1, message, pair.Value.Item2);
				SendAll(pair.Key.Item2, message, pair.Value.Item1);
			}
			foreach (var pair in contacts.Where(p => !now.ContainsKey(p.Key)).ToList()) {
				SendAll(pair.Key.Item1, "OnTriggerExit", pair.Value.Item2);
				SendAll(pair.Key.Item2, "OnTriggerExit", pair.Value.Item1);
			}
			contacts = now;
		}
	}
}
