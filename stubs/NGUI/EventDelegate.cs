// Stands in for NGUI's EventDelegate (a method named on a target, called by reflection, as NGUI's
// inspector-wired callbacks are) and RealTime (frame time that ignores Time.timeScale).
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[Serializable]
public class EventDelegate {
	[SerializeField] MonoBehaviour mTarget;
	[SerializeField] string mMethodName;
	[NonSerialized] MethodInfo mMethod;

	public EventDelegate() { } // for the serializer's copies

	public EventDelegate(MonoBehaviour target, string methodName) {
		mTarget = target;
		mMethodName = methodName;
	}

	// Calls the target's parameterless method of that name, private or inherited too; nothing once the
	// target is destroyed.
	public void Execute() {
		if (mTarget == null) return;
		if (mMethod == null) {
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (Type t = mTarget.GetType(); t != null && mMethod == null; t = t.BaseType)
				mMethod = t.GetMethod(mMethodName, flags, null, Type.EmptyTypes, null);
		}
		mMethod.Invoke(mTarget, null);
	}

	public static void Execute(List<EventDelegate> list) {
		if (list == null) return;
		for (int i = 0; i < list.Count; i++)
			if (list[i] != null) list[i].Execute();
	}
}

public static class RealTime {
	public static float deltaTime {
		get { return Time.unscaledDeltaTime; }
	}
}
