// Stand-in for Unity's engine components and assets the game touches: AudioSource/AudioClip/Microphone (no real
// audio: a source "plays" for its clip's length), Animator, Camera (Camera.main, ScreenPointToRay), Light,
// Renderer, Material, Shader, Texture/Texture2D, Sprite, TextMesh, RectTransform, CanvasGroup, RenderSettings,
// GUI/GUIStyle and Gizmos (drawing nothing). Values are stored; nothing is rendered.
using System.Collections.Generic;

namespace UnityEngine {
	public sealed class AudioClip : Object {
		public float length { get; private set; }
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) {
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	// Audio runs on unscaled time, as Unity's does: a clip plays on while Time.timeScale is 0.
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool loop, mute, playOnAwake = true;
		public float pitch = 1f, spatialBlend;
		[SerializeField] float m_Volume = 1f;
		bool playing;
		float endTime, oneShotEnd = -1f;

		static float Now { get { return Time.realtimeSinceStartup; } }
		public float volume { get { return m_Volume; } set { m_Volume = Mathf.Clamp01(value); } }
		public bool isPlaying {
			get { return isActiveAndEnabled && (playing && clip != null && (loop || Now < endTime) || Now < oneShotEnd); }
		}
		public void Play() {
			if (!isActiveAndEnabled) return;
			playing = true;
			endTime = Now + (clip != null ? clip.length / Mathf.Abs(pitch) : 0f);
		}
		public void PlayOneShot(AudioClip oneShot, float volumeScale) {
			if (isActiveAndEnabled) oneShotEnd = Mathf.Max(oneShotEnd, Now + oneShot.length / Mathf.Abs(pitch));
		}
		public void Stop() { playing = false; oneShotEnd = -1f; }
		public void Pause() { Stop(); }
		internal override void EngineEnabled(bool on) {
			if (!on) Stop();
			else if (playOnAwake && clip != null) Play();
		}
	}

	// A device stand-in with one microphone, the default: Start hands back a silent clip of the asked length and
	// rate, or null for another device's name, as Unity does for a device that isn't there.
	public static class Microphone {
		public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency) {
			if (!string.IsNullOrEmpty(deviceName)) return null;
			return AudioClip.Create("Microphone", lengthSec * frequency, 1, frequency, false);
		}
		public static void End(string deviceName) { }
	}

	// There are no animation clips to drive: the parameters the game sets go nowhere.
	public class Animator : Behaviour {
		public void SetFloat(string name, float value) { }
		public void SetTrigger(string name) { }
	}

	public class Camera : Behaviour {
		public float fieldOfView = 60f;

		public static Camera main {
			get {
				foreach (Camera c in FindObjectsOfType<Camera>()) if (c.enabled && c.CompareTag("MainCamera")) return c;
				return null;
			}
		}
		// A ray from the camera through the pixel, for a perspective camera covering the whole screen.
		public Ray ScreenPointToRay(Vector3 position) {
			float tan = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad), aspect = (float)Screen.width / Screen.height;
			var local = new Vector3((position.x / Screen.width * 2f - 1f) * tan * aspect, (position.y / Screen.height * 2f - 1f) * tan, 1f);
			return new Ray(transform.position, (transform.rotation * local).normalized);
		}
	}

	public class Light : Behaviour {
		public float intensity = 1f;
	}

	public class Shader : Object {
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object {
		public Shader shader;
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();

		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) {
			name = source.name; shader = source.shader;
			textures = new Dictionary<string, Texture>(source.textures);
			floats = new Dictionary<string, float>(source.floats);
		}
		public void SetFloat(string name, float value) { floats[name] = value; }
		public float GetFloat(string name) { return floats.TryGetValue(name, out float f) ? f : 0f; }
		public void SetTexture(string name, Texture value) { textures[name] = value; }
		public Texture GetTexture(string name) { return textures.TryGetValue(name, out Texture t) ? t : null; }
	}

	// material gives this renderer its own copy of the shared material, as Unity does on first access.
	public class Renderer : Component {
		public Material sharedMaterial;
		Material instance;
		public Material material {
			get {
				if (sharedMaterial != null && instance != sharedMaterial) sharedMaterial = instance = new Material(sharedMaterial) { name = sharedMaterial.name + " (Instance)" };
				return sharedMaterial;
			}
			set { sharedMaterial = value; }
		}
	}

	public class Texture : Object { }
	public class Texture2D : Texture {
		public Texture2D(int width, int height) { }
	}

	public sealed class Sprite : Object {
		public Rect rect { get; private set; }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { rect = rect }; }
	}

	public class TextMesh : Component {
		public string text = "";
	}

	public sealed class RectTransform : Transform {
		public Vector2 anchorMin = new Vector2(0.5f, 0.5f), anchorMax = new Vector2(0.5f, 0.5f);
		public Vector2 anchoredPosition, sizeDelta = new Vector2(100f, 100f);
	}

	public sealed class CanvasGroup : Behaviour {
		public float alpha = 1f;
	}

	public static class RenderSettings {
		public static Material skybox;
		public static float fogDensity = 0.01f, ambientIntensity = 1f;
		internal static void Reset() { skybox = null; fogDensity = 0.01f; ambientIntensity = 1f; }
	}

	public enum FontStyle { Normal, Bold }
	public class GUIStyleState { public Color textColor = Color.black; }
	public class GUIStyle {
		public int fontSize;
		public FontStyle fontStyle;
		public GUIStyleState normal = new GUIStyleState();
	}
	public static class GUI {
		public static int depth;
		public static void Label(Rect position, string text, GUIStyle style) { }
	}

	public static class Gizmos {
		public static Color color = Color.white;
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawWireSphere(Vector3 center, float radius) { }
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
	}
}
