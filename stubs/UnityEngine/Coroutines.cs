// Stand-in for the Unity engine's coroutine scheduler and yield instructions (YieldInstruction, Coroutine, WaitForSeconds, WaitForEndOfFrame, AsyncOperation).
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

	public class AsyncOperation : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		enum Wait { Frame, Seconds, EndOfFrame, Child, Www }

		internal static readonly List<Coroutine> all = new List<Coroutine>();
		static bool s_InEndOfFrame;

		readonly MonoBehaviour owner;
		readonly IEnumerator routine;
		readonly List<Coroutine> waiters = new List<Coroutine>();
		internal bool done;
		Wait wait;
		int readyFrame;
		float readyTime;
		WWW www;

		Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; this.routine = routine; }

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
		{
			var c = new Coroutine(owner, routine);
			all.Add(c);
			owner.routines.Add(c);
			c.Step();
			return c;
		}

		void Step()
		{
			bool more;
			try { more = routine.MoveNext(); }
			catch (Exception e) { Engine.LogException(e); more = false; }
			if (done) return;
			if (!more) { Finish(); return; }
			object y = routine.Current;
			readyFrame = Time.frameCount + 1;
			if (y is WaitForSeconds ws) { wait = Wait.Seconds; readyTime = Time.time + ws.seconds; }
			else if (y is WaitForEndOfFrame) { wait = Wait.EndOfFrame; readyFrame = s_InEndOfFrame ? Time.frameCount + 1 : Time.frameCount; }
			else if (y is WWW w) { wait = Wait.Www; www = w; }
			else if (y is IEnumerator ie) WaitFor(owner.StartCoroutine(ie));
			else if (y is Coroutine child) WaitFor(child);
			else wait = Wait.Frame;
		}

		void WaitFor(Coroutine child)
		{
			if (child == null || child.done) { wait = Wait.Frame; return; }
			wait = Wait.Child;
			child.waiters.Add(this);
		}

		void Finish()
		{
			Stop();
			foreach (Coroutine p in waiters.ToArray())
				if (!p.done && p.wait == Wait.Child && p.owner && p.owner.gameObject.activeInHierarchy) p.Step();
		}

		void Stop()
		{
			done = true;
			all.Remove(this);
			owner.routines.Remove(this);
		}

		internal static void StopAll(MonoBehaviour owner)
		{
			foreach (Coroutine c in owner.routines.ToArray()) c.Stop();
		}

		bool Ready(bool endOfFrame)
		{
			if (endOfFrame) return wait == Wait.EndOfFrame && Time.frameCount >= readyFrame;
			switch (wait)
			{
				case Wait.Frame: return Time.frameCount >= readyFrame;
				case Wait.Seconds: return Time.frameCount >= readyFrame && Time.time >= readyTime - 1e-4f;
				case Wait.Www: return www.isDone;
				default: return false;
			}
		}

		// Resumes the coroutines due now: after Update (endOfFrame false) or at the end of the frame.
		internal static void Resume(bool endOfFrame)
		{
			s_InEndOfFrame = endOfFrame;
			try
			{
				foreach (Coroutine c in all.ToArray())
				{
					if (c.done) continue;
					if (!c.owner || !c.owner.gameObject.activeInHierarchy) { c.Stop(); continue; }
					if (c.Ready(endOfFrame)) c.Step();
				}
			}
			finally { s_InEndOfFrame = false; }
		}
	}
}
