// Stand-in for Unity: colliders, CharacterController, trigger checks, OverlapSphere, Rigidbody.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode { Force, Acceleration, Impulse }
	public enum CollisionFlags { None = 0, Below = 4 }
	public struct RaycastHit { }

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		internal virtual void LocalBox(out Vector3 center, out Vector3 size) { center = Vector3.zero; size = Vector3.one; }

		internal void WorldBox(out Vector3 min, out Vector3 max)
		{
			LocalBox(out var c, out var s);
			min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
			max = -min;
			for (int i = 0; i < 8; i++)
			{
				var p = transform.TransformPoint(c + Vector3.Scale(s * 0.5f, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1)));
				min = Vector3.Min(min, p);
				max = Vector3.Max(max, p);
			}
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		internal override void LocalBox(out Vector3 c, out Vector3 s) { c = center; s = size; }
	}

	public class CharacterController : Collider
	{
		public Vector3 center;
		public float radius = 0.5f, height = 2f;
		internal override void LocalBox(out Vector3 c, out Vector3 s) { c = center; s = new Vector3(2 * radius, Mathf.Max(height, 2 * radius), 2 * radius); }
		/// <summary>
		/// This is always true here, while Unity reports whether the last Move touched ground.
		/// </summary>
		public bool isGrounded => true;

		public CollisionFlags Move(Vector3 motion)
		{
			// The full motion is applied with no collision here, and Below is always returned,
			// where Unity stops at colliders.
			transform.position += motion;
			return CollisionFlags.Below;
		}
	}

	public class Rigidbody : Component
	{
		/// <summary>
		/// Both do nothing here, unlike Unity, which applies them to the body.
		/// </summary>
		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) { }
		public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force) { }
	}

	public static class Physics
	{
		internal static HashSet<(Collider, Collider)> overlaps = new HashSet<(Collider, Collider)>();

		static List<Collider> Active()
		{
			var r = new List<Collider>();
			foreach (var g in Engine.objects)
				if (g.Live) foreach (var c in g.components) if (c is Collider k && k.enabled) r.Add(k);
			return r;
		}

		// A piece is inside a trigger when its centre lies in the trigger's box, in the box's own (rotated) space.
		internal static void CheckTriggers()
		{
			// Only CharacterController pieces are tested against triggers, and OnTriggerExit or
			// OnTriggerStay is never sent, unlike Unity.
			var cols = Active();
			var now = new HashSet<(Collider, Collider)>();
			var entered = new List<(Collider, Collider)>();
			foreach (var c in cols)
			{
				if (!(c is CharacterController cc)) continue;
				var p = cc.transform.TransformPoint(cc.center);
				foreach (var t in cols)
				{
					if (!t.isTrigger || t.gameObject == cc.gameObject) continue;
					t.LocalBox(out var bc, out var bs);
					var d = t.transform.InverseTransformPoint(p) - bc;
					if (Mathf.Abs(d.x) > bs.x / 2 || Mathf.Abs(d.y) > bs.y / 2 || Mathf.Abs(d.z) > bs.z / 2) continue;
					now.Add((cc, t));
					if (!overlaps.Contains((cc, t))) entered.Add((cc, t));
				}
			}
			overlaps = now;
			foreach (var (cc, t) in entered)
			{
				if (cc.gameObject.Live) Engine.SendMessage(cc.gameObject, "OnTriggerEnter", t);
				if (t.gameObject.Live) Engine.SendMessage(t.gameObject, "OnTriggerEnter", cc);
			}
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			var r = new List<Collider>();
			foreach (var c in Active())
			{
				c.WorldBox(out var min, out var max);
				if ((Vector3.Max(min, Vector3.Min(max, position)) - position).sqrMagnitude <= radius * radius) r.Add(c);
			}
			return r.ToArray();
		}
	}
}
