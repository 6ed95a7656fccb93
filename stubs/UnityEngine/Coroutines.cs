// Stand-in for UnityEngine's coroutine and wait types (Coroutine, YieldInstruction, WaitForSeconds, WaitForSecondsRealtime, WaitForEndOfFrame, WaitUntil, WaitWhile, CustomYieldInstruction, AsyncOperation): HeadlessEngine resumes each coroutine when its wait is over.
using System;
using System.Collections;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour m_Owner;
		internal readonly IEnumerator m_Routine;
		internal readonly string m_MethodName;
		internal bool m_Done, m_Running, m_EndOfFrame;
		internal int m_ReadyFrame;
		internal double m_ResumeAt;
		internal CustomYieldInstruction m_Custom;
		internal AsyncOperation m_Operation;
		// The coroutine this one waits for, and the one waiting for this one.
		internal Coroutine m_WaitingOn, m_Waiter;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			m_Owner = owner; m_Routine = routine; m_MethodName = methodName;
		}
	}

	// Waits in scaled game time (Time.time).
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	// A wait that the coroutine runner asks each frame, after Update, whether it still holds.
	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current => null;
		public bool MoveNext() { return keepWaiting; }
		public virtual void Reset() { }
	}

	// Waits in unscaled time (Time.realtimeSinceStartup), from the first time it is asked.
	public class WaitForSecondsRealtime : CustomYieldInstruction
	{
		readonly float m_Seconds;
		double m_Until = -1;
		public WaitForSecondsRealtime(float time) { m_Seconds = time; }

		public override bool keepWaiting
		{
			get
			{
				if (m_Until < 0) m_Until = Time.s_Unscaled + m_Seconds;
				return Time.s_Unscaled < m_Until;
			}
		}
	}

	public sealed class WaitUntil : CustomYieldInstruction
	{
		readonly Func<bool> m_Predicate;
		public WaitUntil(Func<bool> predicate) { m_Predicate = predicate; }
		public override bool keepWaiting => !m_Predicate();
	}

	public sealed class WaitWhile : CustomYieldInstruction
	{
		readonly Func<bool> m_Predicate;
		public WaitWhile(Func<bool> predicate) { m_Predicate = predicate; }
		public override bool keepWaiting => m_Predicate();
	}

	// An operation that ends later (a scene or bundle load, a web request). A coroutine that yields one
	// resumes once isDone is true; subclasses in the stand-ins may override isDone and progress.
	public class AsyncOperation : YieldInstruction
	{
		internal bool m_Done;
		public virtual bool isDone => m_Done;
		public virtual float progress => m_Done ? 1f : 0f;
		internal void Complete() { m_Done = true; }
	}
}
