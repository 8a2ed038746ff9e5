// Stand-in for Unity: UnityEngine.Object (identity, destroyed compares as null, Instantiate, Destroy).
using System;

namespace UnityEngine
{
	public class Object
	{
		[NonSerialized] internal bool destroyed;
		[NonSerialized] string objName;

		public virtual string name { get => objName; set => objName = value; }

		internal static bool IsNull(Object o) => o is null || o.destroyed;
		public static implicit operator bool(Object o) => !IsNull(o);
		public static bool operator ==(Object a, Object b) { bool an = IsNull(a), bn = IsNull(b); return an || bn ? an && bn : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override string ToString() => name + " (" + GetType().FullName + ")";

		internal virtual Object CloneObject() => (Object)MemberwiseClone();

		public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null, null);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Clone(original, position, rotation);

		static Object Clone(Object original, Vector3? pos, Quaternion? rot)
		{
			if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject go = original as GameObject ?? (original as Component)?.gameObject;
			if (go == null)
			{
				// Anything that is neither a GameObject nor a Component gets a shallow copy here
				// that shares lists and other referenced objects, while Unity clones it through
				// serialization.
				var copy = original.CloneObject();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			return Cloner.Clone(go, original, pos, rot);
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (var g in Engine.objects)
				if (g.Live) foreach (var c in g.components) if (c is T t && !c.destroyed) return t;
			return null;
		}

		public static void Destroy(Object o) { if (!IsNull(o)) Engine.pendingDestroy.Add(o); }

		public static void DontDestroyOnLoad(Object o)
		{
			GameObject g = o as GameObject ?? (o as Component)?.gameObject;
			if (g != null) g.transform.Root.gameObject.keepOnLoad = true;
		}
	}
}
