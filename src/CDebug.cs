/*
 * Static pass-throughs to UnityEngine.Debug logging and line and ray drawing that run only when
 * Debug.isDebugBuild is true. Non-development players skip them, while the editor still shows
 * them.
 */
using UnityEngine;

public static class CDebug 
{
	public static void Log(object message, Object context = null)
	{
		if (UnityEngine.Debug.isDebugBuild)
		{
			UnityEngine.Debug.Log(message,context);
		}
	}
	
	public static void LogWarning(object message, Object context = null)
	{
		if (UnityEngine.Debug.isDebugBuild)
		{
			UnityEngine.Debug.LogWarning(message,context);
		}
	}
	
	public static void LogError(object message, Object context = null)
	{
		if (UnityEngine.Debug.isDebugBuild)
		{
			UnityEngine.Debug.LogError(message,context);
		}
	}
	
	/// <summary>
	/// Omitting color passes default(Color), with every component zero, so the line or ray is fully
	/// transparent unless a color is given.
	/// </summary>
	public static void DrawLine(Vector3 start, Vector3 end, Color color = default(Color), float duration = 0, bool depthTest = false)
	{
		if (UnityEngine.Debug.isDebugBuild)
		{
			UnityEngine.Debug.DrawLine(start,end,color,duration,depthTest);
		}
	}
	
	public static void DrawRay(Vector3 start, Vector3 dir, Color color = default(Color), float duration = 0, bool depthTest = false)
	{
		if (UnityEngine.Debug.isDebugBuild)
		{
			UnityEngine.Debug.DrawRay(start,dir,color,duration,depthTest);
		}
	}
}
