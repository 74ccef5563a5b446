// Stand-in for the Unity player's frame loop (UnityEngine); EngineLoop is the stand-in's own driver, not a Unity API.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class EngineLoop
	{
		private static readonly List<GameObject> objects = new List<GameObject>();
		private static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		private static readonly List<Rigidbody2D> bodies = new List<Rigidbody2D>();
		private static readonly List<Object> destroyQueue = new List<Object>();
		private static readonly List<KeyValuePair<double, Action>> later = new List<KeyValuePair<double, Action>>();
		internal static double now;

		internal static void Register(GameObject go)
		{
			objects.Add(go);
		}

		internal static void Register(Component c)
		{
			if (c is MonoBehaviour behaviour)
			{
				behaviours.Add(behaviour);
			}
			else if (c is Rigidbody2D body)
			{
				bodies.Add(body);
			}
		}

		internal static IEnumerable<Object> FindAll(Type type)
		{
			foreach (GameObject go in objects.ToArray())
			{
				if (go.destroyed || !go.activeInHierarchy)
				{
					continue;
				}
				if (type.IsInstanceOfType(go))
				{
					yield return go;
				}
				foreach (Component c in go.components.ToArray())
				{
					if (type.IsInstanceOfType(c) && !c.destroyed)
					{
						yield return c;
					}
				}
			}
		}

		// One frame: pending Start()s, physics, Update(), coroutines, LateUpdate(), then the queued destroys.
		public static void Step(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			now += deltaTime;
			Time.time = (float)now;
			Time.frameCount++;
			for (int i = 0; i < behaviours.Count; i++)
			{
				MonoBehaviour b = behaviours[i];
				if (!b.started && !b.destroyed && b.awoken && b.isActiveAndEnabled)
				{
					b.started = true;
					Messages.Call(b, "Start");
				}
			}
			// Physics advances once per frame by the frame's deltaTime here, whereas Unity runs
			// physics at a fixed timestep, zero or more times per frame.
			foreach (Rigidbody2D body in bodies.ToArray())
			{
				if (!body.destroyed && body.gameObject.activeInHierarchy)
				{
					body.Simulate(deltaTime);
				}
			}
			Send("Update");
			foreach (KeyValuePair<double, Action> answer in later.FindAll(a => a.Key <= now))
			{
				later.Remove(answer);
				answer.Value();
			}
			Coroutines.Step();
			Send("LateUpdate");
			FlushDestroyQueue();
			Input.EndFrame();
		}

		private static void Send(string message)
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
			{
				if (b.started && !b.destroyed && b.isActiveAndEnabled)
				{
					Messages.Call(b, message);
				}
			}
		}

		internal static void QueueDestroy(Object obj)
		{
			if (!destroyQueue.Contains(obj))
			{
				destroyQueue.Add(obj);
			}
		}

		private static void FlushDestroyQueue()
		{
			while (destroyQueue.Count > 0)
			{
				Object obj = destroyQueue[0];
				destroyQueue.RemoveAt(0);
				DestroyNow(obj);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed)
			{
				return;
			}
			// Destroying a Transform matches none of the branches below and is silently ignored
			// here, whereas Unity refuses it with an error.
			if (obj is GameObject go)
			{
				DestroyHierarchy(go);
				go.transform.SetParent(null, false);
			}
			else if (obj is Component c && !(c is Transform))
			{
				c.OnRemoved();
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				Unregister(c);
			}
			else if (!(obj is Component))
			{
				obj.destroyed = true;
			}
		}

		private static void DestroyHierarchy(GameObject go)
		{
			foreach (Transform child in go.transform.children.ToArray())
			{
				DestroyHierarchy(child.gameObject);
			}
			foreach (Component c in go.components.ToArray())
			{
				c.OnRemoved();
				c.destroyed = true;
				Unregister(c);
			}
			go.destroyed = true;
			objects.Remove(go);
		}

		private static void Unregister(Component c)
		{
			if (c is MonoBehaviour behaviour)
			{
				behaviours.Remove(behaviour);
			}
			else if (c is Rigidbody2D body)
			{
				bodies.Remove(body);
			}
		}

		// For the service stand-ins: an answer that arrives from outside the given seconds later.
		public static void After(float seconds, Action answer)
		{
			later.Add(new KeyValuePair<double, Action>(now + seconds, answer));
		}

		// Destroys every object (their OnDestroy runs) and resets time, input and the quit request.
		public static void Clear()
		{
			for (int guard = 0; objects.Count > 0 && guard < 100; guard++)
			{
				foreach (GameObject go in objects.ToArray())
				{
					if (!go.destroyed && ReferenceEquals(go.transform.parent, null))
					{
						DestroyNow(go);
					}
				}
				objects.RemoveAll(o => o.destroyed);
			}
			objects.Clear();
			behaviours.Clear();
			bodies.Clear();
			destroyQueue.Clear();
			later.Clear();
			Coroutines.Clear();
			now = 0;
			Time.deltaTime = 0f;
			Time.time = 0f;
			Time.frameCount = 0;
			Input.EndFrame();
			Application.QuitRequested = false;
		}
	}
}
