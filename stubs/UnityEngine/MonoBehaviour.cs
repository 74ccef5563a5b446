// Stand-in for Unity's MonoBehaviour and its message calls (UnityEngine); not the engine, just enough to run the scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool enableSent;
		internal bool started;

		internal override void RefreshActivation(bool active)
		{
			if (destroyed)
			{
				return;
			}
			if (active && !awoken)
			{
				awoken = true;
				Messages.Call(this, "Awake");
			}
			bool on = active && enabled;
			if (on && !enableSent && !destroyed)
			{
				enableSent = true;
				Messages.Call(this, "OnEnable");
			}
			else if (!on && enableSent)
			{
				enableSent = false;
				Messages.Call(this, "OnDisable");
			}
			if (!active)
			{
				StopAllCoroutines();
			}
		}

		internal override void OnRemoved()
		{
			if (enableSent)
			{
				enableSent = false;
				Messages.Call(this, "OnDisable");
			}
			if (awoken)
			{
				Messages.Call(this, "OnDestroy");
			}
			StopAllCoroutines();
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!gameObject.activeInHierarchy)
			{
				Debug.Log("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			return Coroutines.Start(this, routine);
		}

		public void StopCoroutine(IEnumerator routine)
		{
			Coroutines.Stop(this, routine);
		}

		public void StopAllCoroutines()
		{
			Coroutines.Stop(this, null);
		}
	}

	// Finds engine messages by name on the script's own classes (any accessibility, base classes too).
	internal static class Messages
	{
		private static readonly Dictionary<(Type, string), MethodInfo[]> cache = new Dictionary<(Type, string), MethodInfo[]>();

		private static MethodInfo[] Find(Type type, string name)
		{
			if (cache.TryGetValue((type, name), out MethodInfo[] found))
			{
				return found;
			}
			List<MethodInfo> list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1)
					{
						list.Add(m);
					}
				}
			}
			found = list.ToArray();
			cache[(type, name)] = found;
			return found;
		}

		private static object Invoke(MethodInfo m, object target, object[] args)
		{
			return m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		// Runtime message without arguments; an IEnumerator result runs as a coroutine, as Unity does for Start.
		internal static void Call(MonoBehaviour target, string name)
		{
			foreach (MethodInfo m in Find(target.GetType(), name))
			{
				if (m.GetParameters().Length == 0)
				{
					object result = Invoke(m, target, null);
					if (result is IEnumerator routine)
					{
						target.StartCoroutine(routine);
					}
					return;
				}
			}
		}

		internal static void Send(MonoBehaviour target, string name, object value)
		{
			MethodInfo[] methods = Find(target.GetType(), name);
			// Finding no matching method just returns here, while Unity's SendMessage, in its
			// default mode, logs an error when nothing receives the message.
			if (methods.Length == 0)
			{
				return;
			}
			MethodInfo chosen = methods[0];
			foreach (MethodInfo m in methods)
			{
				if (m.GetParameters().Length == (value == null ? 0 : 1))
				{
					chosen = m;
					break;
				}
			}
			object result = Invoke(chosen, target, chosen.GetParameters().Length == 0 ? null : new object[] { value });
			if (result is IEnumerator routine)
			{
				target.StartCoroutine(routine);
			}
		}
	}
}
