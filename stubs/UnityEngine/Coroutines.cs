// Stand-in for the Unity engine (UnityEngine): MonoBehaviour and its coroutines (yield null,
// WaitForSeconds in game time, WWW, AsyncOperation, nested coroutines).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_Seconds;

		public WaitForSeconds(float seconds) => m_Seconds = seconds;
	}

	public class AsyncOperation : YieldInstruction
	{
		/// <summary>
		/// A new operation starts out already done in this stub, unlike Unity, where an
		/// asynchronous operation completes on a later frame.
		/// </summary>
		internal bool m_IsDone = true;

		public bool isDone => m_IsDone;
		/// <summary>
		/// Progress is only 0 or 1 here and simply follows isDone, whereas Unity reports values in
		/// between while the operation runs.
		/// </summary>
		public float progress => m_IsDone ? 1f : 0f;
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour m_Owner;
		internal readonly string m_MethodName;
		readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
		readonly List<Coroutine> m_Waiters = new List<Coroutine>();
		object m_Wait;
		float m_ResumeTime;
		internal int m_StepFrame = -1;
		internal bool m_Done;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			m_Owner = owner;
			m_MethodName = methodName;
			m_Stack.Push(routine);
		}

		// Whether the per-frame pass should resume it now.
		internal bool IsReady()
		{
			if (m_Wait is Coroutine)
			{
				return false;
			}
			if (m_Wait is WaitForSeconds)
			{
				return Time.time >= m_ResumeTime;
			}
			if (m_Wait is WWW www)
			{
				if (!www.isDone)
				{
					www.WaitOneFrame();
				}
				return www.isDone;
			}
			if (m_Wait is AsyncOperation op)
			{
				return op.isDone;
			}
			return true;
		}

		// Runs the routine up to its next yield. A nested IEnumerator runs in place; a yielded
		// Coroutine suspends this one until that one finishes.
		internal void Step()
		{
			m_StepFrame = Time.frameCount;
			m_Wait = null;
			while (!m_Done)
			{
				IEnumerator top = m_Stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogError("Coroutine " + (m_MethodName ?? top.GetType().Name) + " on " + m_Owner.name + " failed: " + e);
					Finish();
					return;
				}
				if (!more)
				{
					m_Stack.Pop();
					if (m_Stack.Count == 0)
					{
						Finish();
						return;
					}
					continue;
				}
				object current = top.Current;
				if (current is IEnumerator nested)
				{
					m_Stack.Push(nested);
					continue;
				}
				if (current is Coroutine child)
				{
					if (child.m_Done)
					{
						continue;
					}
					child.m_Waiters.Add(this);
				}
				else if (current is WaitForSeconds wait)
				{
					m_ResumeTime = Time.time + wait.m_Seconds;
				}
				m_Wait = current;
				return;
			}
		}

		internal void Stop()
		{
			m_Done = true;
			m_Waiters.Clear();
			EngineCore.ms_Coroutines.Remove(this);
		}

		void Finish()
		{
			m_Done = true;
			EngineCore.ms_Coroutines.Remove(this);
			Coroutine[] waiters = m_Waiters.ToArray();
			m_Waiters.Clear();
			foreach (Coroutine waiter in waiters)
			{
				if (!waiter.m_Done && EngineCore.CanRun(waiter.m_Owner))
				{
					waiter.Step();
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_Awoken;
		internal bool m_Started;
		internal bool m_Live;

		public Coroutine StartCoroutine(IEnumerator routine) => StartRoutine(routine, null);
		public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);

		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo method = EngineCore.FindMethod(GetType(), methodName, value != null ? 1 : 0)
				?? EngineCore.FindMethod(GetType(), methodName, value != null ? 0 : 1);
			if (method == null || !typeof(IEnumerator).IsAssignableFrom(method.ReturnType))
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			object[] args = method.GetParameters().Length == 1 ? new object[] { value } : null;
			IEnumerator routine;
			try
			{
				routine = (IEnumerator)method.Invoke(this, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException.ToString());
				return null;
			}
			return StartRoutine(routine, methodName);
		}

		internal Coroutine StartRoutine(IEnumerator routine, string methodName)
		{
			if (routine == null)
			{
				return null;
			}
			if (!m_GameObject.m_InScene || !m_GameObject.activeInHierarchy || m_Destroyed)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine(this, routine, methodName);
			EngineCore.ms_Coroutines.Add(co);
			co.Step();
			return co;
		}

		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine co in EngineCore.ms_Coroutines.ToArray())
			{
				if (co.m_Owner == this && co.m_MethodName == methodName)
				{
					co.Stop();
				}
			}
		}
	}
}
