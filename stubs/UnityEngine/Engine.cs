// Stand-in for Unity: the frame loop, life-cycle messages, scenes and timers (Engine is a stand-in-only lever).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static float FrameStep = 1f / 30f;
		public static int FrameCount { get; private set; }

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Object> pendingDestroy = new List<Object>();
		internal static double time;
		internal static bool inStep, inEndOfFrame;
		static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		static readonly List<(double due, int frame, Object owner, Action act)> timers = new List<(double, int, Object, Action)>();
		static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();
		static int pendingLoad = -1;
		static AsyncOperation pendingOp;

		/// <summary>
		/// OnGUI runs once per frame here, unlike Unity, which can call it several times a frame,
		/// once per GUI event.
		/// </summary>
		public static void Step()
		{
			LoadPending();
			inStep = true;
			FrameCount++;
			time += Time.deltaTime;
			var snap = behaviours.ToArray();
			foreach (var b in snap)
				if (b.on && !b.started && !b.destroyed) { b.started = true; Send(b, "Start", false, null); }
			foreach (var b in snap)
				if (b.on && b.started && !b.destroyed) Send(b, "Update", false, null);
			Coroutines.Resume(false);
			foreach (var t in timers.ToArray())
				if (t.frame < FrameCount && time + 1e-4 >= t.due)
				{
					timers.Remove(t);
					if (!Object.IsNull(t.owner)) t.act();
				}
			foreach (var b in behaviours.ToArray())
				if (b.on && b.started && !b.destroyed) Send(b, "LateUpdate", false, null);
			foreach (var b in behaviours.ToArray())
				if (b.on && b.started && !b.destroyed) Send(b, "OnGUI", false, null);
			inEndOfFrame = true;
			Coroutines.Resume(true);
			inEndOfFrame = false;
			// Trigger messages go out after the end-of-frame coroutines here, while Unity sends
			// them in its physics step before Update.
			Physics.CheckTriggers();
			while (pendingDestroy.Count > 0)
			{
				var d = pendingDestroy.ToArray();
				pendingDestroy.Clear();
				foreach (var o in d) DestroyNow(o);
			}
			LoadPending();
			inStep = false;
		}

		public static void Step(int frames) { for (int i = 0; i < frames; i++) Step(); }

		public static bool RunUntil(Func<bool> done, int maxFrames)
		{
			for (int i = 0; i < maxFrames; i++) { if (done()) return true; Step(); }
			return done();
		}

		public static void RegisterScene(int index, Action build) => scenes[index] = build;

		public static void LoadScene(int index)
		{
			if (!scenes.TryGetValue(index, out var build)) { Console.Error.WriteLine("Scene " + index + " couldn't be loaded: no builder registered."); return; }
			foreach (var g in objects.ToArray())
				if (g.transform.par == null && !g.keepOnLoad && !g.isPrefab) DestroyNow(g);
			build();
		}

		public static void Reset()
		{
			foreach (var g in objects.ToArray()) DestroyNow(g);
			objects.Clear(); behaviours.Clear(); pendingDestroy.Clear(); timers.Clear(); scenes.Clear();
			Coroutines.all.Clear();
			Physics.overlaps.Clear();
			Resources.assets.Clear();
			Input.Clear();
			pendingLoad = -1; pendingOp = null;
			time = 0; FrameCount = 0; Time.timeScale = 1f;
		}

		public static GameObject CreatePrefab(string name) => new GameObject(name) { isPrefab = true };

		internal static AsyncOperation RequestLoad(int index)
		{
			pendingLoad = index;
			return pendingOp = new AsyncOperation();
		}

		static void LoadPending()
		{
			if (pendingLoad < 0) return;
			int i = pendingLoad; var op = pendingOp;
			pendingLoad = -1; pendingOp = null;
			LoadScene(i);
			op.done = true;
		}

		internal static void Schedule(float delay, Object owner, Action act) =>
			timers.Add((time + delay, FrameCount, owner, act));

		// Brings every behaviour under g to the state its activation asks for (Awake, OnEnable, OnDisable).
		internal static void Refresh(GameObject g)
		{
			foreach (var c in g.components.ToArray()) if (c is Behaviour b) Refresh(b);
			foreach (var ch in g.transform.children.ToArray()) Refresh(ch.gameObject);
		}

		internal static void Refresh(Behaviour b)
		{
			if (b.destroyed) return;
			if (b.go.Live && !b.awoken) { b.awoken = true; if (b is MonoBehaviour) Send(b, "Awake", false, null); }
			if (b.destroyed) return;
			bool want = b.go.Live && b.enabled;
			if (!b.go.Live && b is MonoBehaviour m) Coroutines.StopAll(m);
			if (want == b.on) return;
			b.on = want;
			if (b is MonoBehaviour) Send(b, want ? "OnEnable" : "OnDisable", false, null);
			else if (want) b.EngineEnable();
		}

		internal static void DestroyNow(Object o)
		{
			if (Object.IsNull(o)) return;
			if (o is GameObject g)
			{
				foreach (var ch in g.transform.children.ToArray()) DestroyNow(ch.gameObject);
				foreach (var c in g.components.ToArray()) Kill(c);
				g.destroyed = true;
				g.transform.par?.children.Remove(g.transform);
				objects.Remove(g);
			}
			else if (o is Component c)
			{
				if (c is Transform) return;
				Kill(c);
				c.go.components.Remove(c);
			}
			else o.destroyed = true;
		}

		static void Kill(Component c)
		{
			if (c is Behaviour b)
			{
				if (b.on) { b.on = false; if (b is MonoBehaviour) Send(b, "OnDisable", false, null); }
				if (b.awoken && b is MonoBehaviour) Send(b, "OnDestroy", false, null);
			}
			if (c is MonoBehaviour m) { Coroutines.StopAll(m); behaviours.Remove(m); }
			c.destroyed = true;
		}

		internal static MethodInfo FindMethod(Type type, string name, bool withArg)
		{
			if (methods.TryGetValue((type, name, withArg), out var found)) return found;
			for (var t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name) continue;
					int n = m.GetParameters().Length;
					if (n == (withArg ? 1 : 0)) { found = m; break; }
					if (n <= 1) found ??= m;
				}
			return methods[(type, name, withArg)] = found;
		}

		internal static object Call(Component target, MethodInfo m, object arg)
		{
			if (m == null) return null;
			var ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null : new[] { arg ?? (ps[0].HasDefaultValue ? ps[0].DefaultValue : null) };
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { LogException(e.InnerException); return null; }
		}

		internal static void LogException(Exception e) => Console.Error.WriteLine(e);

		// A message to one behaviour; a returned IEnumerator runs as a coroutine, as Unity does for Start.
		internal static void Send(Behaviour b, string msg, bool hasArg, object arg)
		{
			var r = Call(b, FindMethod(b.GetType(), msg, hasArg), arg);
			if (r is IEnumerator e && b is MonoBehaviour mb) mb.StartCoroutine(e);
		}

		internal static void SendMessage(GameObject g, string msg, object arg)
		{
			// If no behaviour has a method of that name, nothing happens here, unlike Unity's
			// SendMessage, which by default logs an error when there is no receiver.
			foreach (var c in g.components.ToArray())
				if (c is MonoBehaviour m && !m.destroyed) Send(m, msg, arg != null, arg);
		}
	}
}
