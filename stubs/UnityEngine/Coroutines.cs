// Stand-in for Unity: coroutines and the yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public class AsyncOperation : YieldInstruction
	{
		internal bool done;
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done, endOfFrame;
		internal int frame;
		internal double until;
		internal object waitOn;
	}

	static class Coroutines
	{
		internal static readonly List<Coroutine> all = new List<Coroutine>();

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null) return null;
			if (!owner.go.Live)
			{
				Console.Error.WriteLine("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var co = new Coroutine { owner = owner };
			co.stack.Push(routine);
			all.Add(co);
			Advance(co);
			return co;
		}

		internal static void StopAll(MonoBehaviour owner)
		{
			foreach (var co in all) if (co.owner == (object)owner) co.done = true;
		}

		static void Advance(Coroutine co)
		{
			while (!co.done)
			{
				var it = co.stack.Peek();
				bool more;
				try { more = it.MoveNext(); }
				catch (Exception e) { Engine.LogException(e); co.done = true; return; }
				if (co.done) return;
				if (!more)
				{
					co.stack.Pop();
					if (co.stack.Count == 0) Finish(co);
					continue;
				}
				object y = it.Current;
				if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
				co.frame = Engine.FrameCount;
				co.endOfFrame = y is WaitForEndOfFrame;
				if (co.endOfFrame && Engine.inStep && !Engine.inEndOfFrame) co.frame--;
				co.until = y is WaitForSeconds w ? Engine.time + w.seconds : 0;
				// A yielded WWW is not waited on here; it resumes the next frame like any other
				// value, unlike Unity, which waits until its download finishes.
				co.waitOn = y is Coroutine || y is AsyncOperation ? y : null;
				return;
			}
		}

		// A coroutine waiting on this one goes on in the same frame, as in Unity.
		static void Finish(Coroutine co)
		{
			co.done = true;
			foreach (var w in all.ToArray())
				if (w.waitOn == co && !w.done && Ready(w) && w.owner.go.Live) Advance(w);
		}

		static bool Ready(Coroutine co) =>
			co.frame < Engine.FrameCount && Engine.time + 1e-4 >= co.until &&
			(co.waitOn is Coroutine c ? c.done : co.waitOn is AsyncOperation op ? op.done : true);

		internal static void Resume(bool endOfFrame)
		{
			foreach (var co in all.ToArray())
			{
				if (co.done || co.endOfFrame != endOfFrame || !Ready(co)) continue;
				if (!co.owner.go.Live) { co.done = true; continue; }
				Advance(co);
			}
			all.RemoveAll(c => c.done);
		}
	}
}
