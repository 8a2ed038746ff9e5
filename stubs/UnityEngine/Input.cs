// Stand-in for Unity: Input, fed by stand-in-only setters (host or tests).
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode { None = 0, Space = 32, B = 98, C = 99, D = 100, G = 103, J = 106, R = 114, S = 115, W = 119, UpArrow = 273, DownArrow = 274 }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Touch(Vector2 position, Vector2 deltaPosition, TouchPhase phase) { this.position = position; this.deltaPosition = deltaPosition; this.phase = phase; }
		public Vector2 position { get; }
		public Vector2 deltaPosition { get; }
		public TouchPhase phase { get; }
	}

	public static class Input
	{
		// per key or button: held now, frame its press shows in, frame its release shows in
		static readonly Dictionary<object, (bool down, int downFrame, int upFrame)> states = new Dictionary<object, (bool, int, int)>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static Touch[] touchList = new Touch[0];

		static void Set(object k, bool down)
		{
			states.TryGetValue(k, out var s);
			if (s.down == down) return;
			if (down) s.downFrame = Engine.FrameCount + 1; else s.upFrame = Engine.FrameCount + 1;
			s.down = down;
			states[k] = s;
		}

		static (bool down, int downFrame, int upFrame) Get(object k) { states.TryGetValue(k, out var s); return s; }

		public static void SetKey(KeyCode k, bool down) => Set(k, down);
		public static void SetMouseButton(int b, bool down) => Set(b, down);
		public static void SetMousePosition(Vector3 p) => mousePosition = p;
		public static void SetAxis(string name, float v) => axes[name] = v;
		public static void SetTouches(params Touch[] t) => touchList = t ?? new Touch[0];

		internal static void Clear() { states.Clear(); axes.Clear(); touchList = new Touch[0]; mousePosition = Vector3.zero; }

		public static bool GetKey(KeyCode key) => Get(key).down;
		public static bool GetKeyDown(KeyCode key) => Get(key).downFrame == Engine.FrameCount && Engine.FrameCount > 0;
		public static bool GetMouseButton(int button) => Get(button).down;
		public static bool GetMouseButtonDown(int button) => Get(button).downFrame == Engine.FrameCount && Engine.FrameCount > 0;
		public static bool GetMouseButtonUp(int button) => Get(button).upFrame == Engine.FrameCount && Engine.FrameCount > 0;
		public static Vector3 mousePosition { get; private set; }
		/// <summary>
		/// An axis here is exactly the value last set, with no smoothing, and an unknown name gives
		/// 0, unlike Unity, which smooths keyboard axes and throws for an axis not set up.
		/// </summary>
		public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var v) ? v : 0f;
		public static Touch[] touches => (Touch[])touchList.Clone();
		public static int touchCount => touchList.Length;
		public static Touch GetTouch(int index) => touchList[index];
	}
}
