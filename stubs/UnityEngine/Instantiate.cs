// Stand-in for Unity: the deep copy behind Object.Instantiate (serialized fields, references remapped into the copy).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	static class Cloner
	{
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal static Object Clone(GameObject src, Object original, Vector3? pos, Quaternion? rot)
		{
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			var pairs = new List<(Component, Component)>();
			GameObject root = Copy(src, map, pairs);
			root.name = src.name + "(Clone)";
			root.transform.position = pos ?? src.transform.position;
			root.transform.rotation = rot ?? src.transform.rotation;
			foreach (var (a, b) in pairs) CopyFields(a, b, a.GetType(), map, 0);
			Engine.Refresh(root);
			return map[original];
		}

		static GameObject Copy(GameObject src, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
		{
			var go = new GameObject(src.name) { tag = src.tag, active = src.active };
			map[src] = go;
			foreach (var c in src.components)
			{
				if (c.destroyed) continue;
				if (c is Transform t)
				{
					Transform nt = t is RectTransform rt ? go.MakeRect() : go.transform;
					if (nt is RectTransform nrt) nrt.anchoredPosition = ((RectTransform)t).anchoredPosition;
					nt.CopyLocal(t);
					map[t] = nt;
					continue;
				}
				var n = go.Attach((Component)Activator.CreateInstance(c.GetType(), true));
				map[c] = n;
				pairs.Add((c, n));
			}
			foreach (var ch in src.transform.children)
				Copy(ch.gameObject, map, pairs).transform.SetParentLocal(go.transform);
			return go;
		}

		static bool IsEngine(Type t) => t.Assembly == typeof(Object).Assembly;

		static void CopyFields(object a, object b, Type type, Dictionary<Object, Object> map, int depth)
		{
			for (var t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				foreach (var f in t.GetFields(Fields))
				{
					if (f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
					bool engine = IsEngine(t);
					if (!engine && (f.IsInitOnly || !(f.IsPublic || f.IsDefined(typeof(SerializeField))) || !Serializable(f.FieldType, 0))) continue;
					f.SetValue(b, CopyValue(f.GetValue(a), map, depth));
				}
		}

		static bool Serializable(Type t, int depth)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType || typeof(Object).IsAssignableFrom(t)) return true;
			if (depth > 1) return false;
			// Nested collections of primitives, such as List<int[]>, pass this check because
			// primitives are tested before depth, whereas Unity serializes no nested containers.
			if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType(), depth + 1);
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0], depth + 1);
			return t.IsClass && !t.IsAbstract && (IsEngine(t) || t.IsDefined(typeof(SerializableAttribute), false) && !(t.Namespace ?? "").StartsWith("System"));
		}

		static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
		{
			switch (v)
			{
				// A null field of a [Serializable] class type stays null here, while Unity's
				// serializer has no null for such classes and gives the copy a new instance.
				case null: return null;
				case Object o: return map.TryGetValue(o, out var m) ? m : o;
				case string _: return v;
				case Array arr:
					var na = Array.CreateInstance(arr.GetType().GetElementType(), arr.Length);
					for (int i = 0; i < arr.Length; i++) na.SetValue(CopyValue(arr.GetValue(i), map, depth), i);
					return na;
				case IList list when v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>):
					var nl = (IList)Activator.CreateInstance(v.GetType());
					foreach (var e in list) nl.Add(CopyValue(e, map, depth));
					return nl;
			}
			Type t = v.GetType();
			bool deep = IsEngine(t) ? t == typeof(AnimationCurve) : t.IsDefined(typeof(SerializableAttribute), false) && !(t.Namespace ?? "").StartsWith("System");
			if (t.IsValueType || depth >= 7 || !deep) return v;
			// The copy takes the value's runtime type here, whereas Unity serializes such a field
			// by its declared type.
			object n = RuntimeHelpers.GetUninitializedObject(t);
			CopyFields(v, n, t, map, depth + 1);
			return n;
		}
	}
}
