// Stand-in for Unity's coroutines (UnityEngine): YieldInstruction, WaitForSeconds, Coroutine and their scheduler.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator root;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal double resumeAt;
		internal Coroutine waitFor;
		internal int lastFrame;
		internal bool done;

		internal Coroutine()
		{
		}
	}

	internal static class Coroutines
	{
		private static readonly List<Coroutine> running = new List<Coroutine>();

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine();
			c.owner = owner;
			c.root = routine;
			c.stack.Push(routine);
			running.Add(c);
			Advance(c);
			return c;
		}

		internal static void Stop(MonoBehaviour owner, IEnumerator routine)
		{
			foreach (Coroutine c in running)
			{
				if (ReferenceEquals(c.owner, owner) && (routine == null || ReferenceEquals(c.root, routine)))
				{
					c.done = true;
				}
			}
		}

		// Runs the coroutine until it yields something that makes it wait, or ends.
		private static void Advance(Coroutine c)
		{
			c.lastFrame = Time.frameCount;
			c.resumeAt = 0;
			c.waitFor = null;
			while (!c.done)
			{
				IEnumerator top = c.stack.Peek();
				if (!top.MoveNext())
				{
					c.stack.Pop();
					if (c.stack.Count == 0)
					{
						c.done = true;
					}
					continue;
				}
				object yielded = top.Current;
				if (yielded is IEnumerator nested)
				{
					c.stack.Push(nested);
					continue;
				}
				if (yielded is WaitForSeconds wait)
				{
					c.resumeAt = EngineLoop.now + wait.seconds;
				}
				else if (yielded is Coroutine other)
				{
					c.waitFor = other;
				}
				// Any other yield, such as null or a WaitForEndOfFrame, resumes on a later frame's
				// Step here, while Unity resumes a WaitForEndOfFrame at the end of the same frame.
				return;
			}
		}

		internal static void Step()
		{
			foreach (Coroutine c in running.ToArray())
			{
				if (c.done || c.lastFrame == Time.frameCount)
				{
					continue;
				}
				if (!Object.IsAlive(c.owner) || !c.owner.gameObject.activeInHierarchy)
				{
					c.done = true;
					continue;
				}
				if (EngineLoop.now + 1e-6 < c.resumeAt || (c.waitFor != null && !c.waitFor.done))
				{
					continue;
				}
				Advance(c);
			}
			running.RemoveAll(c => c.done);
		}

		internal static void Clear()
		{
			running.Clear();
		}
	}
}
