// Stand-in for Unity: Transform and RectTransform (hierarchy and TRS math).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		[NonSerialized] internal Transform par;
		[NonSerialized] internal readonly List<Transform> children = new List<Transform>();
		[NonSerialized] Vector3 lp;
		[NonSerialized] Quaternion lr = Quaternion.identity;
		[NonSerialized] Vector3 ls = Vector3.one;

		internal Transform() { }

		internal void CopyLocal(Transform t) { lp = t.lp; lr = t.lr; ls = t.ls; }
		internal Transform Root => par == null ? this : par.Root;

		public Vector3 localPosition { get => lp; set => lp = value; }
		public Quaternion localRotation { get => lr; set => lr = Quaternion.Normalize(value); }
		public Vector3 localScale { get => ls; set => ls = value; }
		public Vector3 localEulerAngles { get => lr.eulerAngles; set => lr = Quaternion.Euler(value); }

		public Vector3 position
		{
			get => par == null ? lp : par.TransformPoint(lp);
			set => lp = par == null ? value : par.InverseTransformPoint(value);
		}

		public Quaternion rotation
		{
			get => par == null ? lr : par.rotation * lr;
			set => localRotation = par == null ? value : Quaternion.Inverse(par.rotation) * value;
		}

		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value); }
		public Vector3 right { get => rotation * Vector3.right; set => rotation = FromTo(Vector3.right, value); }
		public Vector3 up { get => rotation * Vector3.up; set => rotation = FromTo(Vector3.up, value); }

		/// <summary>
		/// This stub keeps the lossy scale private, where Unity exposes it as the public
		/// lossyScale.
		/// </summary>
		Vector3 LossyScale => par == null ? ls : Vector3.Scale(par.LossyScale, ls);

		static Quaternion FromTo(Vector3 from, Vector3 to)
		{
			to = to.normalized;
			Vector3 axis = Vector3.Cross(from, to);
			float dot = Vector3.Dot(from, to);
			if (axis.sqrMagnitude < 1e-12f) return dot > 0f ? Quaternion.identity : Quaternion.AngleAxis(180f, from.y == 0f ? Vector3.up : Vector3.right);
			return Quaternion.AngleAxis(MathF.Acos(Mathf.Clamp(dot, -1f, 1f)) * Mathf.Rad2Deg, axis);
		}

		static float Div(float a, float b) => b == 0f ? 0f : a / b;

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 w = lp + lr * Vector3.Scale(ls, p);
			return par == null ? w : par.TransformPoint(w);
		}

		public Vector3 TransformPoint(float x, float y, float z) => TransformPoint(new Vector3(x, y, z));

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 l = Quaternion.Inverse(lr) * ((par == null ? p : par.InverseTransformPoint(p)) - lp);
			return new Vector3(Div(l.x, ls.x), Div(l.y, ls.y), Div(l.z, ls.z));
		}

		public Transform parent { get => par; set => SetParent(value); }

		public void SetParent(Transform p)
		{
			Vector3 wp = position, ws = LossyScale;
			Quaternion wr = rotation;
			par?.children.Remove(this);
			par = p;
			p?.children.Add(this);
			position = wp;
			rotation = wr;
			Vector3 ps = p == null ? Vector3.one : p.LossyScale;
			ls = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
			Engine.Refresh(gameObject);
		}

		internal void SetParentLocal(Transform p) { par = p; p.children.Add(this); }

		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		/// <summary>
		/// A root always gives 0 in this stub, where Unity gives its index among the scene's root
		/// objects.
		/// </summary>
		public int GetSiblingIndex() => par == null ? 0 : par.children.IndexOf(this);

		public Transform FindChild(string n)
		{
			Transform t = this;
			foreach (var part in n.Split('/'))
			{
				t = t.children.Find(c => c.gameObject.name == part);
				if (t == null) return null;
			}
			return t;
		}

		public void LookAt(Transform target) => LookAt(target.position);

		public void LookAt(Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			if (d.sqrMagnitude > 1e-12f) rotation = Quaternion.LookRotation(d);
		}

		public void Rotate(Vector3 eulers) => localRotation = lr * Quaternion.Euler(eulers);
		public void Rotate(Vector3 axis, float angle) => localRotation = lr * Quaternion.AngleAxis(angle, axis);
		public void RotateAroundLocal(Vector3 axis, float angle) => localRotation = lr * Quaternion.AngleAxis(angle * Mathf.Rad2Deg, axis);

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
	}

	public sealed class RectTransform : Transform
	{
		public Vector2 anchoredPosition { get; set; }
	}
}
