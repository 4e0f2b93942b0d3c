using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part: the game's scenes built in code, as Unity's scene files would hold them, in build
/// order (0 menu, 1 game, 2 loading, 3-6 game0..game3). Gameplay references are set by hand; Fill gives
/// still-unset display fields (labels, texts, images, tweens, panels, sources) fresh objects.
/// </summary>
public static partial class Scenes {
	// Assets shared by every scene, as one Unity project's assets are.
	public static readonly Material[] trainMaterials = new Material[4];
	public static readonly Texture[] skins = new Texture[16];
	static readonly string[] clipNames = { "click", "train_pneumo", "trainArrive", "trainOut", "horn" };

	static Scenes() {
		for (int i = 0; i < 4; i++) trainMaterials[i] = new Material(Shader.Find("Standard")) { name = "Train" + i };
		for (int i = 0; i < 16; i++) skins[i] = new Texture2D(4, 4) { name = "Skin" + i };
	}

	public static void Register() {
		EngineHost.RegisterScene("menu", Menu);
		EngineHost.RegisterScene("game", () => Level(0, true));
		EngineHost.RegisterScene("loading", Loading);
		for (int i = 0; i < 4; i++) {
			int map = i;
			EngineHost.RegisterScene("game" + i, () => Level(map, false));
		}
	}

	// ---------- building helpers ----------

	public static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0) {
		var go = new GameObject(name);
		if (parent) go.transform.SetParent(parent, false);
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	public static T Add<T>(string name, Transform parent = null, float x = 0, float y = 0, float z = 0) where T : Component {
		return Obj(name, parent, x, y, z).AddComponent<T>();
	}

	static BoxCollider Box(GameObject go, Vector3 size, bool trigger) {
		var box = go.AddComponent<BoxCollider>();
		box.size = size;
		box.isTrigger = trigger;
		return box;
	}

	static bool Display(Type t) {
		return t == typeof(GameObject) || typeof(UIWidget).IsAssignableFrom(t) || typeof(UITweener).IsAssignableFrom(t)
			|| typeof(Graphic).IsAssignableFrom(t) || typeof(Selectable).IsAssignableFrom(t) || typeof(UIProgressBar).IsAssignableFrom(t)
			|| t == typeof(UIButton) || t == typeof(ScrollRect) || t == typeof(AudioSource) || t == typeof(Animator)
			|| t == typeof(Camera) || t == typeof(CanvasGroup) || t == typeof(Texture) || t == typeof(AudioClip) || t == typeof(UIRoot);
	}

	static object Make(Type t, string name, Transform parent) {
		if (t == typeof(Texture)) return new Texture2D(4, 4) { name = name };
		if (t == typeof(AudioClip)) return Clip(name, 1f);
		var go = Obj(name, parent);
		if (t == typeof(GameObject)) return go;
		Component c = go.AddComponent(t == typeof(UITweener) ? typeof(TweenAlpha) : t);
		if (c is ScrollRect scroll) scroll.horizontalScrollbar = go.AddComponent<Scrollbar>();
		if (c is AudioSource source) {
			source.playOnAwake = false;
			source.clip = (AudioClip)Make(typeof(AudioClip), name, null);
		}
		return c;
	}

	/// Gives each still-unset display field of the component a fresh child object.
	public static T Fill<T>(T c) where T : Component {
		for (Type type = c.GetType(); type != typeof(MonoBehaviour) && type != null; type = type.BaseType)
			foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
				if (!f.IsPublic && !f.IsDefined(typeof(SerializeField))) continue;
				Type t = f.FieldType;
				if (t.IsArray && Display(t.GetElementType())) {
					var a = (Array)f.GetValue(c);
					for (int i = 0; i < a.Length; i++)
						if (a.GetValue(i) as UnityEngine.Object == null) a.SetValue(Make(t.GetElementType(), type.Name + "." + f.Name + i, c.transform), i);
				} else if (Display(t) && f.GetValue(c) as UnityEngine.Object == null) {
					f.SetValue(c, Make(t, type.Name + "." + f.Name, c.transform));
				}
			}
		return c;
	}

	static T Filled<T>(string name, Transform parent = null) where T : Component { return Fill(Add<T>(name, parent)); }

	// UtilSkill with its levels filled, as its CheckInterval context menu fills them in the editor.
	static void Skills() {
		Add<UtilSkill>("UtilSkill").Check();
	}

	static AudioClip Clip(string name, float seconds) { return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false); }

	static void Sounds() {
		Add<SoundPlayer>("SoundPlayer").clips = Array.ConvertAll(clipNames, n => Clip(n, 0.5f));
	}
}
