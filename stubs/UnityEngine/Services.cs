// Stand-in for Unity: Time, Application, Screen, Debug, Resources, RenderSettings, GUI and attributes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale { get; set; } = 1f;
		public static float deltaTime => Engine.FrameStep * timeScale;
		public static float unscaledDeltaTime => Engine.FrameStep;
		public static float time => (float)Engine.time;
	}

	public static class Application
	{
		public static bool runInBackground { get; set; }
		public static void LoadLevel(int index) => Engine.RequestLoad(index);
		public static AsyncOperation LoadLevelAsync(int index) => Engine.RequestLoad(index);
	}

	public static class Screen
	{
		/// <summary>
		/// Screen size is fixed at 1280 by 720 in this stub, where Unity reports the real screen
		/// size.
		/// </summary>
		public static int width => 1280;
		public static int height => 720;
		public static int sleepTimeout { get; set; }
	}

	public static class SleepTimeout
	{
		public static int NeverSleep = -1;
	}

	public static class Debug
	{
		public static bool LogToConsole = true;
		public static void Log(object message) { if (LogToConsole) Console.WriteLine(message); }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color = default, float duration = 0f, bool depthTest = true) { }
	}

	public static class Resources
	{
		internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		public static void Register(string path, Object asset) => assets[path] = asset;
		public static Object Load(string path) => assets.TryGetValue(path, out var a) ? a : null;
	}

	public static class RenderSettings
	{
		public static Color ambientLight { get; set; }
	}

	public sealed class GUILayoutOption { }

	public static class GUI
	{
		public static Color contentColor { get; set; } = Color.white;
		/// <summary>
		/// This stub always returns false, where Unity returns true on the frame the button is
		/// clicked.
		/// </summary>
		public static bool Button(Rect position, string text) => false;
		public static void Label(Rect position, string text) { }
	}

	public static class GUILayout
	{
		public static bool Button(string text, params GUILayoutOption[] options) => false;
		public static void Label(string text, params GUILayoutOption[] options) { }
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
}
