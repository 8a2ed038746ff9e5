// Stand-in for Unity: GameObject (components, tag, activation, Find).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum PrimitiveType { Sphere }

	public sealed class GameObject : Object
	{
		[NonSerialized] internal readonly List<Component> components = new List<Component>();
		[NonSerialized] internal bool active = true, isPrefab, keepOnLoad;
		[NonSerialized] Transform tr;

		public GameObject(string name)
		{
			this.name = name;
			tr = new Transform();
			Attach(tr);
			Engine.objects.Add(this);
		}

		/// <summary>
		/// Any string is accepted as a tag here, unlike Unity, which throws when a tag is set that
		/// isn't defined in its tag list.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		public Transform transform => tr;
		public GameObject gameObject => this;
		public Camera camera => GetComponent<Camera>();
		public bool activeSelf => active;
		public bool activeInHierarchy => active && (tr.par == null || tr.par.gameObject.activeInHierarchy);
		internal bool IsPrefab => tr.Root.gameObject.isPrefab;
		internal bool Live => !destroyed && activeInHierarchy && !IsPrefab;

		public void SetActive(bool value)
		{
			if (active == value) return;
			active = value;
			Engine.Refresh(this);
		}

		public bool CompareTag(string t) => tag == t;

		public T GetComponent<T>()
		{
			foreach (var c in components) if (c is T t) return t;
			return default;
		}

		public Component GetComponent(Type t)
		{
			foreach (var c in components) if (t.IsInstanceOfType(c)) return c;
			return null;
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type t)
		{
			Component c = t == typeof(RectTransform) ? MakeRect() : Attach((Component)Activator.CreateInstance(t, true));
			Engine.Refresh(this);
			return c;
		}

		internal Component Attach(Component c)
		{
			c.go = this;
			components.Add(c);
			if (c is MonoBehaviour m) Engine.behaviours.Add(m);
			return c;
		}

		internal RectTransform MakeRect()
		{
			if (tr is RectTransform r) return r;
			var rt = new RectTransform { go = this, par = tr.par };
			rt.CopyLocal(tr);
			if (tr.par != null) tr.par.children[tr.par.children.IndexOf(tr)] = rt;
			foreach (var ch in tr.children) { ch.par = rt; rt.children.Add(ch); }
			components[components.IndexOf(tr)] = rt;
			tr.destroyed = true;
			tr = rt;
			return rt;
		}

		public static GameObject Find(string name)
		{
			bool rooted = name.StartsWith("/");
			string[] parts = name.Trim('/').Split('/');
			foreach (var g in Engine.objects)
			{
				if (!g.Live) continue;
				Transform t = g.tr;
				int i = parts.Length - 1;
				while (i >= 0 && t != null && t.gameObject.name == parts[i]) { t = t.par; i--; }
				if (i < 0 && (!rooted || t == null)) return g;
			}
			return null;
		}

		/// <summary>
		/// Only a MeshFilter and a MeshRenderer are added, unlike Unity, which also gives a
		/// primitive a collider.
		/// </summary>
		public static GameObject CreatePrimitive(PrimitiveType type)
		{
			var g = new GameObject(type.ToString());
			g.AddComponent<MeshFilter>();
			g.AddComponent<MeshRenderer>();
			return g;
		}
	}
}
