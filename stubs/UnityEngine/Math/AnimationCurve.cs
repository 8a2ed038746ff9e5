// Stand-in for Unity: AnimationCurve and Keyframe (cubic Hermite between keys, clamped outside them).
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Keyframe here has no inWeight, outWeight or weightedMode, unlike Unity's, so every segment
	/// is unweighted Hermite.
	/// </summary>
	public struct Keyframe
	{
		public float time, value, inTangent, outTangent;

		public Keyframe(float time, float value) : this(time, value, 0f, 0f) { }
		public Keyframe(float time, float value, float inTangent, float outTangent)
		{
			this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent;
		}
	}

	/// <summary>
	/// There is no preWrapMode or postWrapMode here, so times outside the keys always clamp, where
	/// Unity can also loop or ping-pong.
	/// </summary>
	public class AnimationCurve
	{
		List<Keyframe> k = new List<Keyframe>();

		public AnimationCurve() { }
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

		public Keyframe[] keys
		{
			get => k.ToArray();
			set { k = new List<Keyframe>(value ?? new Keyframe[0]); k.Sort((a, b) => a.time.CompareTo(b.time)); }
		}
		public int length => k.Count;

		public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd) =>
			new AnimationCurve(new Keyframe(timeStart, valueStart), new Keyframe(timeEnd, valueEnd));

		public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
		{
			float s = (valueEnd - valueStart) / (timeEnd - timeStart);
			return new AnimationCurve(new Keyframe(timeStart, valueStart, s, s), new Keyframe(timeEnd, valueEnd, s, s));
		}

		// Inserts a key with a smooth tangent (flat at the ends); -1 if a key already has that time.
		public int AddKey(float time, float value)
		{
			int i = 0;
			while (i < k.Count && k[i].time < time) i++;
			if (i < k.Count && k[i].time == time) return -1;
			float t = 0f;
			if (i > 0 && i < k.Count) t = (k[i].value - k[i - 1].value) / (k[i].time - k[i - 1].time);
			k.Insert(i, new Keyframe(time, value, t, t));
			return i;
		}

		public float Evaluate(float time)
		{
			if (k.Count == 0) return 0f;
			if (time <= k[0].time) return k[0].value;
			if (time >= k[k.Count - 1].time) return k[k.Count - 1].value;
			int i = 1;
			while (k[i].time < time) i++;
			Keyframe a = k[i - 1], b = k[i];
			float dt = b.time - a.time;
			if (dt <= 0f) return b.value;
			float s = (time - a.time) / dt, s2 = s * s, s3 = s2 * s;
			return (2f * s3 - 3f * s2 + 1f) * a.value + (s3 - 2f * s2 + s) * dt * a.outTangent
				+ (-2f * s3 + 3f * s2) * b.value + (s3 - s2) * dt * b.inTangent;
		}
	}
}
