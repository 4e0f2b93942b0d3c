// Stand-in for the Unity engine's player loop, scenes, Instantiate/serializer, coroutines, Time, Input,
// PlayerPrefs, Application, Screen, SystemInfo, Debug and Resources; plus EngineHost, the host's driver
// (not Unity API): register scenes, load one, step frames, set input, point PlayerPrefs at a file, reset.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class EngineHost {
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Component> pending = new List<Component>();
		static readonly List<(Object obj, float time)> toDestroy = new List<(Object, float)>();
		static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
		static int building;
		static float fixedAccumulator;
		internal static int pendingLevel = -1;
		internal static int currentLevel = -1;
		public static Action<string> Log = Console.WriteLine;

		public static void RegisterScene(string name, Action build) { scenes.Add((name, build)); }
		public static IEnumerable<GameObject> Objects() { return objects.Where(o => !o.destroyed && !o.isPrefab).ToArray(); }

		/// Runs code that builds objects as a scene holds them: their Awake/OnEnable come after it returns.
		public static void Build(Action build) {
			building++;
			try { build(); } finally { building--; }
			if (building > 0) return;
			var list = pending.ToArray();
			pending.Clear();
			foreach (Component c in list) if (!c.destroyed && !c.gameObject.isPrefab && c.gameObject.activeInHierarchy) Wake(c);
		}
		/// Keeps an object out of the scene as a prefab: no lifecycle, not found, a source for Instantiate.
		public static T Prefab<T>(T obj) where T : Object {
			GameObject go = obj as GameObject ?? (obj as Component).gameObject;
			foreach (Transform t in go.GetComponentsInChildren<Transform>(true)) t.gameObject.isPrefab = true;
			return obj;
		}

		public static void LoadScene(int index) {
			pendingLevel = -1;
			Application.isLoadingLevel = true;
			foreach (GameObject go in objects.ToArray())
				if (!go.kept && !go.destroyed && go.transform.parent == null) DestroyNow(go);
			objects.RemoveAll(o => o.destroyed);
			currentLevel = index;
			Time.timeSinceLevelLoad = 0f;
			Build(scenes[index].build);
			Application.isLoadingLevel = false;
		}
		internal static int SceneIndex(string name) { return scenes.FindIndex(s => s.name == name); }
		internal static string SceneName(int index) { return index >= 0 && index < scenes.Count ? scenes[index].name : ""; }

		public static void Reset() {
			foreach (GameObject go in objects.ToArray()) if (go.transform.parent == null) DestroyNow(go);
			objects.Clear(); pending.Clear(); toDestroy.Clear(); scenes.Clear();
			pendingLevel = currentLevel = -1;
			fixedAccumulator = 0f;
			Time.Reset();
			Application.ResetLoads();
			Input.Reset();
			Physics.Reset();
			RenderSettings.Reset();
			PlayerPrefs.DeleteAll();
			Debug.isDebugBuild = false;
		}

		/// Runs frames for the given seconds of real time, each frame dt long.
		public static void Run(float seconds, float dt = 0.02f) { for (float t = 0; t < seconds - 1e-4f; t += dt) Step(dt); }

		public static void Step(float dt) {
			Time.unscaledDeltaTime = dt;
			// Advances by the stepped dt, not by the wall clock as in Unity, so a host that steps
			// faster than real time also runs this clock faster.
			Time.realtimeSinceStartup += dt;
			Time.deltaTime = dt * Time.timeScale;
			// No smoothing: it equals this frame's deltaTime, where Unity averages it over recent
			// frames.
			Time.smoothDeltaTime = Time.deltaTime;
			Time.time += Time.deltaTime;
			Time.timeSinceLevelLoad += Time.deltaTime;
			fixedAccumulator += Time.deltaTime;
			// There is no cap on how many fixed steps one frame runs, unlike Unity, which limits
			// catch-up by Time.maximumDeltaTime; a dt of 1 second at scale 1 runs about fifty
			// FixedUpdates in one frame.
			while (fixedAccumulator >= Time.fixedDeltaTime) {
				fixedAccumulator -= Time.fixedDeltaTime;
				float keep = Time.deltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				Each(mb => mb.Call("FixedUpdate"), "FixedUpdate");
				Physics.Step(Time.fixedDeltaTime);
				Time.deltaTime = keep;
			}
			foreach (MonoBehaviour mb in Live()) if (!mb.started && mb.isActiveAndEnabled && !mb.destroyed) RunStart(mb);
			Each(mb => mb.Call("Update"), "Update");
			foreach (MonoBehaviour mb in AllBehaviours()) {
				if (mb.destroyed) continue;
				foreach (var inv in mb.invokes.ToArray())
					if (inv.time <= Time.time && mb.invokes.Contains(inv)) {
						if (inv.repeat >= 0f) inv.time += Math.Max(inv.repeat, 1e-4f); else mb.invokes.Remove(inv);
						mb.Call(inv.method);
					}
				foreach (var co in mb.coroutines.ToArray()) if (!co.endOfFrame) co.Tick();
			}
			Each(mb => mb.Call("LateUpdate"), "LateUpdate");
			Each(mb => mb.Call("OnGUI"), "OnGUI");
			foreach (MonoBehaviour mb in AllBehaviours())
				foreach (var co in mb.coroutines.ToArray()) if (co.endOfFrame) co.Tick();
			Input.EndFrame();
			foreach (var d in toDestroy.ToArray())
				if (d.time <= Time.time) { toDestroy.Remove(d); DestroyNow(d.obj); }
			objects.RemoveAll(o => o.destroyed);
			if (pendingLevel >= 0) LoadScene(pendingLevel);
			Application.RunAsyncLoads();
		}

		static IEnumerable<MonoBehaviour> AllBehaviours() {
			return Objects().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();
		}
		static IEnumerable<MonoBehaviour> Live() { return AllBehaviours().Where(mb => mb.isActiveAndEnabled); }
		static void Each(Action<MonoBehaviour> call, string method) {
			foreach (MonoBehaviour mb in Live())
				if (!mb.destroyed && mb.started && mb.isActiveAndEnabled && mb.Has(method)) call(mb);
		}
		static void RunStart(MonoBehaviour mb) {
			mb.started = true;
			if (MonoBehaviour.Find(mb.GetType(), "Start") is MethodInfo mi && mi.ReturnType == typeof(IEnumerator)) Coroutine.Begin(mb, (IEnumerator)mb.Call("Start"), null);
			else mb.Call("Start");
		}

		internal static void Register(GameObject go) { objects.Add(go); }
		internal static void ComponentAdded(Component c) {
			if (building > 0) { pending.Add(c); return; }
			if (c.gameObject.activeInHierarchy && !c.gameObject.isPrefab) Wake(c);
		}
		static void Wake(Component c) {
			if (c is MonoBehaviour mb) {
				if (!mb.awoken) { mb.awoken = true; mb.Call("Awake"); }
				if (mb.enabledFlag && !mb.enabledCalled && mb.gameObject.activeInHierarchy) { mb.enabledCalled = true; mb.Call("OnEnable"); }
			} else if (c is Behaviour b && b.enabledFlag) b.EngineEnabled(true);
		}
		internal static void ActivationChanged(GameObject go, bool active) {
			if (building > 0 || go.isPrefab) return;
			var comps = go.GetComponentsInChildren<Component>(true).Where(c => c.gameObject.activeInHierarchy == active).ToArray();
			foreach (Component c in comps) {
				if (active) Wake(c);
				else if (c is Behaviour b && !(c is MonoBehaviour) && b.enabledFlag) b.EngineEnabled(false);
				else if (c is MonoBehaviour mb) {
					mb.StopAllCoroutines();
					if (mb.enabledCalled) { mb.enabledCalled = false; mb.Call("OnDisable"); }
				}
			}
		}
		internal static void EnabledChanged(Behaviour b, bool value) {
			if (building > 0 || b.gameObject.isPrefab || !b.gameObject.activeInHierarchy) return;
			if (!(b is MonoBehaviour mb)) { b.EngineEnabled(value); return; }
			if (value) Wake(mb);
			else if (mb.enabledCalled) { mb.enabledCalled = false; mb.Call("OnDisable"); }
		}

		internal static void ScheduleDestroy(Object obj, float t) { toDestroy.Add((obj, Time.time + t)); }
		internal static void DestroyNow(Object obj) {
			if (!obj) return;
			if (obj is GameObject go) {
				foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				foreach (Component c in go.components.ToArray()) if (!(c is Transform)) DestroyNow(c);
				go.transform.parent?.children.Remove(go.transform);
				go.destroyed = go.transform.destroyed = true;
			} else if (obj is Transform t) {
				DestroyNow(t.gameObject);
			} else if (obj is Component c) {
				if (c is MonoBehaviour mb && !c.gameObject.isPrefab) {
					mb.StopAllCoroutines();
					if (mb.enabledCalled) { mb.enabledCalled = false; mb.Call("OnDisable"); }
					if (mb.awoken) mb.Call("OnDestroy");
				}
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			} else obj.destroyed = true;
		}
	}

	static class Serializer {
		internal static bool IsSerialized(FieldInfo f) {
			return !f.IsStatic && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && (f.IsPublic || f.IsDefined(typeof(SerializeField), true));
		}
		internal static IEnumerable<FieldInfo> Fields(Type type) {
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					yield return f;
		}
		static bool Fillable(Type t) {
			return t.IsArray || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
				|| (t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null);
		}
		/// A new component's serialized fields are never null, as Unity's serializer leaves them.
		internal static void FillEmpty(object o) {
			foreach (FieldInfo f in Fields(o.GetType()))
				if (IsSerialized(f) && f.GetValue(o) == null) {
					if (f.FieldType == typeof(string)) f.SetValue(o, "");
					else if (f.FieldType.IsArray) f.SetValue(o, Array.CreateInstance(f.FieldType.GetElementType(), 0));
					else if (Fillable(f.FieldType)) f.SetValue(o, Activator.CreateInstance(f.FieldType));
				}
		}
	}

	static class Cloner {
		internal static Object Clone(Object original, Vector3 position, Quaternion rotation) {
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<object, object>();
			GameObject copy = null;
			EngineHost.Build(() => {
				copy = CopyTree(src.transform, null, map).gameObject;
				copy.name = src.name + "(Clone)";
				foreach (var pair in map.ToArray())
					if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
				copy.transform.position = position;
				copy.transform.rotation = rotation;
			});
			return (Object)map[original];
		}
		static Transform CopyTree(Transform t, Transform parent, Dictionary<object, object> map) {
			GameObject go = t.gameObject;
			var copy = new GameObject(go.name, t.GetType());
			copy.tag = go.tag; copy.activeSelfFlag = go.activeSelfFlag;
			map[go] = copy; map[t] = copy.transform;
			Transform ct = copy.transform;
			if (parent != null) { ct.SetParent(parent, false); }
			ct.localPosition = t.localPosition; ct.localRotation = t.localRotation; ct.localScale = t.localScale;
			CopyAll(t, ct, typeof(Transform));
			foreach (Component c in go.components)
				if (!(c is Transform)) {
					var cc = (Component)Activator.CreateInstance(c.GetType());
					cc.Attach(copy);
					copy.components.Add(cc);
					map[c] = cc;
				}
			foreach (Transform child in t.children) CopyTree(child, ct, map);
			foreach (Component c in go.components) if (!(c is Transform)) EngineHost.ComponentAdded((Component)map[c]);
			return ct;
		}
		static void CopyAll(object from, object to, Type baseType) {
			for (Type t = from.GetType(); t != baseType && t != null; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsInitOnly) f.SetValue(to, f.GetValue(from));
		}
		static void CopyFields(Component from, Component to, Dictionary<object, object> map) {
			if (from is Behaviour b) ((Behaviour)to).enabledFlag = b.enabledFlag;
			bool engineType = from.GetType().Assembly == typeof(Object).Assembly;
			foreach (FieldInfo f in Serializer.Fields(from.GetType()))
				if (Serializer.IsSerialized(f) || (engineType && !f.IsStatic && !f.IsInitOnly))
					f.SetValue(to, Copy(f.GetValue(from), map, engineType));
		}
		static object Copy(object v, Dictionary<object, object> map, bool deep) {
			if (v == null) return null;
			if (v is Object o) return map.TryGetValue(o, out object m) ? m : o;
			Type t = v.GetType();
			if (t.IsArray) {
				var a = (Array)v; var c = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) c.SetValue(Copy(a.GetValue(i), map, deep), i);
				return c;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) {
				var l = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v) l.Add(Copy(e, map, deep));
				return l;
			}
			if (t.IsClass && !(v is string) && !(v is Delegate) && (t.IsDefined(typeof(SerializableAttribute), false) || deep && t.Assembly == typeof(Object).Assembly) && t.GetConstructor(Type.EmptyTypes) != null) {
				object c = Activator.CreateInstance(t);
				for (Type bt = t; bt != null && bt != typeof(object); bt = bt.BaseType)
					foreach (FieldInfo f in bt.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (!f.IsInitOnly) f.SetValue(c, Copy(f.GetValue(v), map, deep));
				return c;
			}
			return v;
		}
	}

	public abstract class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public abstract class CustomYieldInstruction {
		public abstract bool keepWaiting { get; }
	}

	public sealed class Coroutine : YieldInstruction {
		internal string methodName;
		internal bool endOfFrame;
		bool done;
		readonly MonoBehaviour owner;
		readonly IEnumerator routine;
		object waiting;
		float waitUntil;

		Coroutine(MonoBehaviour owner, IEnumerator routine, string name) { this.owner = owner; this.routine = routine; methodName = name; }
		internal static Coroutine Begin(MonoBehaviour owner, IEnumerator routine, string name) {
			var co = new Coroutine(owner, routine, name);
			if (routine == null) return co;
			owner.coroutines.Add(co);
			co.Advance();
			return co;
		}
		internal void Stop() { done = true; owner.coroutines.Remove(this); }
		internal void Tick() {
			if (done) return;
			// Only WaitForSeconds and CustomYieldInstruction hold the routine. Any other yielded
			// value, including a Coroutine or an AsyncOperation, resumes it on the next tick,
			// whereas Unity waits for that coroutine to finish or that load to be done.
			if (waiting is WaitForSeconds && Time.time < waitUntil) return;
			if (waiting is CustomYieldInstruction cy && cy.keepWaiting) return;
			Advance();
		}
		// Runs the routine to its next yield: null, WaitForSeconds, WaitForEndOfFrame or a CustomYieldInstruction.
		void Advance() {
			bool more;
			try { more = routine.MoveNext(); } catch (Exception e) { Debug.LogException(e); Stop(); return; }
			if (!more) { Stop(); return; }
			waiting = routine.Current;
			if (waiting is WaitForSeconds w) waitUntil = Time.time + w.seconds;
			endOfFrame = waiting is WaitForEndOfFrame;
		}
	}

	public class AsyncOperation : YieldInstruction {
		internal int level;
		internal float loadProgress;
		public bool allowSceneActivation = true;
		public bool isDone { get; internal set; }
		public float progress { get { return isDone ? 1f : loadProgress; } }
	}

	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer, LinuxEditor }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application {
		static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
		public static bool isEditor { get { return false; } }
		public static bool isPlaying { get { return true; } }
		/// <summary>
		/// Platform and reachability are fixed values the host may set, not read from the running
		/// device as in Unity.
		/// </summary>
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static bool isLoadingLevel { get; internal set; }
		public static int loadedLevel { get { return EngineHost.currentLevel; } }
		public static string loadedLevelName { get { return EngineHost.SceneName(EngineHost.currentLevel); } }
		/// Host side: set by Quit, for the host to end the program.
		public static bool quitRequested;
		public static void Quit() { quitRequested = true; }
		public static void LoadLevel(int index) { EngineHost.pendingLevel = index; }
		/// <summary>
		/// An unknown name gives index -1, which leaves no pending load, so nothing loads and
		/// nothing is logged, unlike Unity, which logs an error.
		/// </summary>
		public static void LoadLevel(string name) { LoadLevel(EngineHost.SceneIndex(name)); }
		public static AsyncOperation LoadLevelAsync(string name) {
			var op = new AsyncOperation { level = EngineHost.SceneIndex(name) };
			loads.Add(op);
			return op;
		}
		/// Loading climbs to 0.9 over frames; the scene comes in once activation is allowed.
		internal static void RunAsyncLoads() {
			foreach (AsyncOperation op in loads.ToArray()) {
				// Progress rises by a fixed 0.1 per stepped frame and reaches 0.9 after about nine
				// frames, instead of following real loading as in Unity.
				op.loadProgress = Math.Min(0.9f, op.loadProgress + 0.1f);
				if (op.loadProgress >= 0.9f && op.allowSceneActivation) {
					loads.Remove(op);
					EngineHost.LoadScene(op.level);
					op.isDone = true;
				}
			}
		}
		internal static void ResetLoads() { loads.Clear(); }
	}

	public static class Time {
		public static float time, deltaTime, unscaledDeltaTime, smoothDeltaTime, realtimeSinceStartup, timeSinceLevelLoad;
		public static float timeScale = 1f, fixedDeltaTime = 0.02f;
		internal static void Reset() {
			time = deltaTime = unscaledDeltaTime = smoothDeltaTime = realtimeSinceStartup = timeSinceLevelLoad = 0f;
			timeScale = 1f; fixedDeltaTime = 0.02f;
		}
	}

	public enum KeyCode { None, Return, Escape, Space, A, D, K, P, R, S, T, W }

	public static class Input {
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		static readonly bool[] mouse = new bool[3], mouseDown = new bool[3], mouseUp = new bool[3];
		public static Vector3 mousePosition;
		public static bool GetKey(KeyCode k) { return held.Contains(k); }
		public static bool GetKeyDown(KeyCode k) { return down.Contains(k); }
		public static bool GetKeyUp(KeyCode k) { return up.Contains(k); }
		public static bool GetMouseButton(int b) { return mouse[b]; }
		public static bool GetMouseButtonDown(int b) { return mouseDown[b]; }
		public static bool GetMouseButtonUp(int b) { return mouseUp[b]; }
		// Unset axes read the Input Manager's default keys: Horizontal A/D, Vertical S/W, Jump Space.
		public static float GetAxis(string name) { return name == "Horizontal" ? Keys(KeyCode.A, KeyCode.D)
			: name == "Vertical" ? Keys(KeyCode.S, KeyCode.W) : name == "Jump" ? Keys(KeyCode.None, KeyCode.Space) : 0f; }
		/// <summary>
		/// Values jump straight to -1, 0 or 1, and pressing A and D together gives 0. Unity's
		/// default axes instead ramp by sensitivity and gravity, and they also answer to the arrow
		/// keys, which count for nothing here.
		/// </summary>
		static float Keys(KeyCode minus, KeyCode plus) { return (GetKey(plus) ? 1f : 0f) - (GetKey(minus) ? 1f : 0f); }
		/// <summary>
		/// GetAxis and GetButton give 0 and false for any name but Horizontal, Vertical and Jump,
		/// where Unity throws for an axis or button that isn't set up.
		/// </summary>
		public static bool GetButton(string name) { return GetAxis(name) != 0f; }

		// Host side (not Unity API).
		public static void SetKey(KeyCode k, bool pressed) { if (pressed) { if (held.Add(k)) down.Add(k); } else if (held.Remove(k)) up.Add(k); }
		/// A press or release also goes to the active pointer handlers, as the event system sends it.
		public static void SetMouse(int b, bool pressed, Vector3 position) {
			mousePosition = position;
			bool wentDown = pressed && !mouse[b], wentUp = !pressed && mouse[b];
			if (wentDown) mouseDown[b] = true;
			if (wentUp) mouseUp[b] = true;
			mouse[b] = pressed;
			var data = new EventSystems.PointerEventData { position = position };
			foreach (MonoBehaviour handler in Object.FindObjectsOfType<MonoBehaviour>()) {
				if (!handler.isActiveAndEnabled) continue;
				if (wentDown && handler is EventSystems.IPointerDownHandler down) down.OnPointerDown(data);
				if (wentUp && handler is EventSystems.IPointerUpHandler up) up.OnPointerUp(data);
			}
		}
		internal static void EndFrame() { down.Clear(); up.Clear(); Array.Clear(mouseDown); Array.Clear(mouseUp); }
		internal static void Reset() { held.Clear(); EndFrame(); Array.Clear(mouse); mousePosition = Vector3.zero; }
	}

	public static class PlayerPrefs {
		static Dictionary<string, string> values = new Dictionary<string, string>();
		static string file;
		/// Host side: Save writes to this file, and the values saved there are loaded.
		public static void Open(string path) {
			file = path;
			values = new Dictionary<string, string>();
			if (File.Exists(path))
				foreach (string line in File.ReadAllLines(path)) {
					int i = line.IndexOf('\t');
					if (i > 0) values[line.Substring(0, i)] = line.Substring(i + 1).Replace("\\n", "\n");
				}
		}
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0f) {
			return values.TryGetValue(key, out string v) && float.TryParse(v, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float f) ? f : defaultValue;
		}
		public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out string v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value.ToString(); }
		public static void SetFloat(string key, float value) { values[key] = value.ToString(System.Globalization.CultureInfo.InvariantCulture); }
		public static void SetString(string key, string value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }
		/// <summary>
		/// Without Open nothing is written. Nothing is saved on Quit either, where Unity writes
		/// preferences to disk when the application quits.
		/// </summary>
		public static void Save() {
			if (file != null) File.WriteAllLines(file, values.Select(p => p.Key + "\t" + p.Value.Replace("\n", "\\n")));
		}
	}

	public static class Screen {
		/// <summary>
		/// Fixed at 1280 by 720 unless the host sets them, where Unity reports the actual screen or
		/// window; Camera.ScreenPointToRay reads these values.
		/// </summary>
		public static int width = 1280, height = 720;
	}

	public static class SystemInfo {
		/// <summary>
		/// The machine name, where Unity gives an identifier derived from the device's hardware.
		/// </summary>
		public static string deviceUniqueIdentifier { get { return Environment.MachineName; } }
	}

	public static class Debug {
		/// Host side: a development build (the example's DEVELOPMENT_BUILD=1).
		public static bool isDebugBuild { get; set; }
		public static void Log(object message, Object context = null) { EngineHost.Log(message?.ToString()); }
		public static void LogWarning(object message, Object context = null) { EngineHost.Log("Warning: " + message); }
		public static void LogError(object message, Object context = null) { EngineHost.Log("Error: " + message); }
		public static void LogException(Exception e) { EngineHost.Log("Exception: " + e); }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration, bool depthTest) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration, bool depthTest) { }
	}

	public class UnityException : Exception { public UnityException(string message) : base(message) { } }

	public class TextAsset : Object {
		public string text { get; internal set; }
	}

	public static class Resources {
		/// Reads Resources/ beside the build, as Unity reads the project's Resources folders.
		public static T Load<T>(string path) where T : Object { return Load(path) as T; }
		public static Object Load(string path) {
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
			if (!Directory.Exists(dir)) return null;
			string file = Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault();
			// Any found file becomes a TextAsset of its text, so Load<T> for any other type, such
			// as Texture2D, gives null where Unity would load that asset.
			return file == null ? null : new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
		}
	}
}
