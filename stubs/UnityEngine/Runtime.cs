// Stand-in for the Unity engine: time, input, the application, scenes and the UI pieces that the
// scripts call. Input and scenes are fed by the host through Engine.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public static class Time {
		public static float deltaTime { get; internal set; } = 0.02f;
		public static float timeScale { get; set; } = 1;
	}

	public enum KeyCode { Escape }

	/// <summary>Down is true on the first frame a name is held, Up on the first frame after it is let go.</summary>
	public static class Input {
		public static float GetAxis(string axisName) { return Engine.held.GetValueOrDefault(axisName); }
		public static bool GetButtonDown(string buttonName) { return Engine.held.ContainsKey(buttonName) && !Engine.heldBefore.ContainsKey(buttonName); }
		public static bool GetButtonUp(string buttonName) { return !Engine.held.ContainsKey(buttonName) && Engine.heldBefore.ContainsKey(buttonName); }
		public static bool GetKeyDown(KeyCode key) { return GetButtonDown(key.ToString()); }
	}

	public static class Application {
		/// <summary>Ends the host's run.</summary>
		public static void Quit() {
			Console.WriteLine("quit");
			Engine.quit = true;
		}
	}

	public static class Debug {
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		public static void LoadScene(string sceneName) { Engine.Request(sceneName); }
		public static void LoadSceneAsync(string sceneName) { Engine.Request(sceneName); }
	}
}

namespace UnityEngine.UI {
	public class Image : Behaviour {
		public Color color = new Color(1, 1, 1, 1);
	}

	public class Text : Behaviour {
		public string text = "";
	}
}
