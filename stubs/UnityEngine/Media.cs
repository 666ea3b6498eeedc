// Stand-in for the Unity engine: animation clips, sound and materials. Nothing is drawn or heard:
// clips only keep time, and a sound played is a line on standard output.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public class AnimationState {
		public float time;
		public float speed = 1;
		/// <summary>Set by the host for each clip.</summary>
		public float length;
	}

	/// <summary>One clip plays at a time; its time runs by deltaTime x speed each frame.</summary>
	public class Animation : Behaviour {
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		string playing, advanced;

		public AnimationState this[string name] {
			get {
				if (!states.TryGetValue(name, out var state)) states[name] = state = new AnimationState();
				return state;
			}
		}

		/// <summary>Makes the named clip the playing one.</summary>
		public void CrossFade(string animation, float fadeLength) {
			playing = animation;
		}

		/// <summary>The fade ends at the frame's animation step: a clip that no longer plays stops with its
		/// time back to 0, and the playing one runs on.</summary>
		internal void Advance() {
			if (advanced != null && advanced != playing) this[advanced].time = 0;
			advanced = playing;
			if (playing != null) this[playing].time += Time.deltaTime * this[playing].speed;
		}
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		public void PlayOneShot(AudioClip clip, float volumeScale) {
			if (enabled && gameObject.activeSelf) Console.WriteLine("sound " + clip.name);
		}
	}

	public class Texture : Object {
	}

	public class Material : Object {
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

		public Vector2 mainTextureOffset {
			get { return GetTextureOffset("_MainTex"); }
			set { SetTextureOffset("_MainTex", value); }
		}

		public Texture GetTexture(string name) { return textures.GetValueOrDefault(name); }
		public void SetTexture(string name, Texture value) { textures[name] = value; }
		public Vector2 GetTextureOffset(string name) { return offsets.GetValueOrDefault(name); }
		public void SetTextureOffset(string name, Vector2 value) { offsets[name] = value; }
		public float GetFloat(string name) { return floats.GetValueOrDefault(name); }
		public void SetFloat(string name, float value) { floats[name] = value; }
	}

	public class MeshRenderer : Component {
		public Material material;
	}
}
