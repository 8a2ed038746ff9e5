// Stand-in for Unity: Animator parameters, and the stand-in-only clip-event table that plays the clips' events.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		[NonSerialized] readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		List<(string parameter, float delay, string message)> clipEvents = new List<(string, float, string)>();

		// parameter: the trigger, or the bool set true, that plays the clip; "!" + a bool: the clip its clearing plays; null: the default clip.
		public void AddClipEvent(string parameter, float delay, string message) => clipEvents.Add((parameter, delay, message));

		public bool GetBool(string name) => bools.TryGetValue(name, out var v) && v;

		public void SetBool(string name, bool value)
		{
			bool was = GetBool(name);
			bools[name] = value;
			if (value) Fire(name);
			else if (was) Fire("!" + name);
		}

		public void SetTrigger(string name) => Fire(name);

		internal override void EngineEnable() => Fire(null);

		// A clip plays only while its object is active, so an event due on an inactive object is dropped.
		void Fire(string parameter)
		{
			foreach (var e in clipEvents)
				if (e.parameter == parameter)
					Engine.Schedule(e.delay, this, () => { if (gameObject.Live) Engine.SendMessage(gameObject, e.message, null); });
		}
	}
}
