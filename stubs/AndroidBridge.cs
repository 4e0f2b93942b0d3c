// Stand-in for Unity's Android Java bridge (AndroidJavaClass, AndroidJavaObject, AndroidJNIHelper, AndroidJNI,
// jvalue) and for the Java side NativeInfo talks to: static calls are written to the log, java.lang.String and
// java.util.HashMap live here as C# values, raw pointers are handles into a table.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
#pragma warning disable CS8981 // Unity's own lower-case name
	public struct jvalue {
		public IntPtr l;
	}

	public class AndroidJavaObject : IDisposable {
		internal readonly string className;
		internal readonly object value; // the Java side: a HashMap's entries, a String's text
		readonly IntPtr raw, rawClass;

		public AndroidJavaObject(string className, params object[] args) {
			this.className = className;
			if (className == "java.util.HashMap") value = new Dictionary<object, object>();
			else if (args.Length > 0) value = args[0];
			raw = AndroidJNI.Handle(this);
			rawClass = AndroidJNI.Handle(className);
		}

		public IntPtr GetRawObject() { return raw; }

		public IntPtr GetRawClass() { return rawClass; }

		// Drops this side's references only; what the Java side holds stays.
		public void Dispose() {
			AndroidJNI.Release(raw);
			AndroidJNI.Release(rawClass);
		}

		// As Java's toString: a map prints {key=value, ...}.
		public override string ToString() {
			var map = value as Dictionary<object, object>;
			if (map != null) return "{" + string.Join(", ", map.Select(p => p.Key + "=" + p.Value)) + "}";
			return value != null ? value.ToString() : className;
		}
	}

	public class AndroidJavaClass : AndroidJavaObject {
		static AndroidJavaObject currentActivity;

		public AndroidJavaClass(string className) : base(className) { }

		public FieldType GetStatic<FieldType>(string fieldName) {
			if (className + "." + fieldName != "com.unity3d.player.UnityPlayer.currentActivity")
				throw new MissingFieldException(className, fieldName);
			if (currentActivity == null) currentActivity = new AndroidJavaObject("com.unity3d.player.UnityPlayerActivity");
			return (FieldType)(object)currentActivity;
		}

		// The Java side of the analytics calls: each call is logged with its class and arguments.
		public void CallStatic(string methodName, params object[] args) {
			Debug.Log("Java " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
		}
	}

	public static class AndroidJNIHelper {
		public static IntPtr GetMethodID(IntPtr javaClass, string methodName, string signature) {
			return AndroidJNI.Handle(AndroidJNI.Get(javaClass) + "." + methodName);
		}

		public static jvalue[] CreateJNIArgArray(object[] args) {
			return args.Select(a => new jvalue { l = ((AndroidJavaObject)a).GetRawObject() }).ToArray();
		}
	}

	public static class AndroidJNI {
		static readonly Dictionary<IntPtr, object> handles = new Dictionary<IntPtr, object>();
		static long next;

		internal static IntPtr Handle(object o) {
			var p = new IntPtr(++next);
			handles[p] = o;
			return p;
		}

		internal static object Get(IntPtr p) { return handles[p]; }

		internal static void Release(IntPtr p) { handles.Remove(p); }

		// The one instance method the game calls: java.util.HashMap.put(key, value). The previous value it
		// returns in Java is not handed back (the game ignores it).
		public static IntPtr CallObjectMethod(IntPtr obj, IntPtr methodID, jvalue[] args) {
			if ((string)Get(methodID) != "java.util.HashMap.put") throw new MissingMethodException((string)Get(methodID));
			var map = (Dictionary<object, object>)((AndroidJavaObject)Get(obj)).value;
			map[((AndroidJavaObject)Get(args[0].l)).value] = ((AndroidJavaObject)Get(args[1].l)).value;
			return IntPtr.Zero;
		}
	}
}
