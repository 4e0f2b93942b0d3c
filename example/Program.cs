using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host: registers the scenes, loads scene 0, runs frames and routes the user's commands from
/// standard input, one a line (see README).
/// </summary>
public static class Program {
	public const float FrameTime = 0.02f;

	public static int Main(string[] args) {
		Start(args.Length > 0 ? args[0] : "playerprefs.txt");
		string line;
		while (!Application.quitRequested && (line = Console.ReadLine()) != null) {
			string output = Run(line);
			if (output.Length > 0) Console.WriteLine(output);
		}
		return 0;
	}

	/// Resets the engine, opens the saved PlayerPrefs, registers the scenes and loads scene 0; the stats
	/// server stand-in is started once, on a free loopback port. HAS_BANNER=1 makes a build with a banner,
	/// DEVELOPMENT_BUILD=1 a development build.
	public static void Start(string prefsFile) {
		if (Scenes.statsServer == null) Scenes.statsServer = new StatsServer();
		if (Environment.GetEnvironmentVariable("HAS_BANNER") == "1") AMConfigsParser.AMBuildParamsInside.hasBanner = true;
		EngineHost.Reset();
		Debug.isDebugBuild = Environment.GetEnvironmentVariable("DEVELOPMENT_BUILD") == "1";
		PlayerPrefs.Open(prefsFile);
		Scenes.Register();
		EngineHost.LoadScene(0);
		EngineHost.Step(FrameTime);
	}

	/// Runs one command and returns what it prints.
	public static string Run(string line) {
		string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#")) return "";
		try {
			switch (words[0]) {
				case "wait": EngineHost.Run(Number(words[1])); return "";
				case "show": return Show();
				case "key":
					var key = Enum.Parse<KeyCode>(words[1]);
					Input.SetKey(key, true);
					EngineHost.Step(FrameTime);
					Input.SetKey(key, false);
					EngineHost.Step(FrameTime);
					return "";
				case "tap":
				case "drag":
					var point = new Vector3(Number(words[1]), Number(words[2]), 0);
					Input.SetMouse(0, true, point);
					EngineHost.Step(FrameTime);
					if (words[0] == "drag") {
						var move = new Vector3(Number(words[3]), Number(words[4]), 0) / 5f;
						for (int i = 0; i < 5; i++) {
							Input.SetMouse(0, true, point += move);
							EngineHost.Step(FrameTime);
						}
					}
					Input.SetMouse(0, false, point);
					EngineHost.Step(FrameTime);
					return "";
				case "set": return Set(words[1], string.Join(" ", words.Skip(2)));
				default: return Call(words[0], words.Length > 1 ? string.Join(" ", words.Skip(1)) : null);
			}
		} catch (Exception e) when (e is not OutOfMemoryException) {
			return "error: " + (e is TargetInvocationException t ? t.InnerException : e).Message;
		}
	}

	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	static Component Find(string typeName) {
		Type type = typeof(GameController).Assembly.GetType(typeName) ?? typeof(UnityEngine.Object).Assembly.GetTypes().FirstOrDefault(t => t.Name == typeName);
		if (type == null) throw new ArgumentException("no component " + typeName);
		var found = UnityEngine.Object.FindObjectsOfType(type).FirstOrDefault() as Component;
		if (!found) throw new ArgumentException("no active " + typeName);
		return found;
	}

	static object Convert(string value, Type type) {
		if (type == typeof(string)) return value;
		if (type == typeof(bool)) return bool.Parse(value);
		if (type.IsEnum) return Enum.Parse(type, value);
		return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
	}

	/// `<Component>.<Method> [arg]`: calls the handler as a wired UI button would, then runs a frame; prints
	/// what the method returns.
	static string Call(string target, string arg) {
		int dot = target.LastIndexOf('.');
		Component c = Find(target.Substring(0, dot));
		MethodInfo method = c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
			.First(m => m.Name == target.Substring(dot + 1) && m.GetParameters().Length == (arg == null ? 0 : 1));
		object[] args = arg == null ? null : new[] { Convert(arg, method.GetParameters()[0].ParameterType) };
		object result = method.Invoke(c, args);
		EngineHost.Step(FrameTime);
		return result == null ? "" : result.ToString();
	}

	/// `set <Component>.<field>[.<member>] <value>`: sets a value as dragging a slider or typing does.
	static string Set(string path, string value) {
		string[] parts = path.Split('.');
		object obj = Find(parts[0]);
		for (int i = 1; i < parts.Length; i++) {
			Type type = obj.GetType();
			FieldInfo field = type.GetField(parts[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			PropertyInfo prop = field == null ? type.GetProperty(parts[i]) : null;
			if (i < parts.Length - 1) { obj = field != null ? field.GetValue(obj) : prop.GetValue(obj); continue; }
			if (field != null) field.SetValue(obj, Convert(value, field.FieldType));
			else prop.SetValue(obj, Convert(value, prop.PropertyType));
		}
		return "";
	}

	/// The loaded scene's name and the texts of the active labels and Texts.
	public static string Show() {
		var sb = new StringBuilder("scene: " + Application.loadedLevelName);
		foreach (UILabel label in UnityEngine.Object.FindObjectsOfType<UILabel>())
			if (label.enabled && label.text.Length > 0) sb.Append("\n  " + label.name + ": " + label.text.Replace("\n", " "));
		foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
			if (text.enabled && text.text.Length > 0) sb.Append("\n  " + text.name + ": " + text.text.Replace("\n", " "));
		return sb.ToString();
	}
}
