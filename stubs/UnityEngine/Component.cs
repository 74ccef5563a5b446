// Stand-in for Unity's Component and Behaviour (UnityEngine); not the engine, just enough to run the scripts.
using System;

namespace UnityEngine
{
	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public Renderer renderer
		{
			get { return GetComponent<Renderer>(); }
		}

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public Component GetComponent(Type type)
		{
			return gameObject.GetComponent(type);
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public T[] GetComponents<T>()
		{
			return gameObject.GetComponents<T>();
		}

		public T GetComponentInChildren<T>()
		{
			return gameObject.GetComponentInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			return gameObject.GetComponentsInChildren<T>(includeInactive);
		}

		internal virtual void RefreshActivation(bool active)
		{
		}

		internal virtual void OnRemoved()
		{
		}
	}

	public class Behaviour : Component
	{
		private bool _enabled = true;

		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled != value)
				{
					_enabled = value;
					RefreshActivation(gameObject.activeInHierarchy);
				}
			}
		}

		/// <summary>
		/// This is internal here, while Unity's Behaviour.isActiveAndEnabled is public, so game
		/// scripts cannot read it.
		/// </summary>
		internal bool isActiveAndEnabled
		{
			get { return _enabled && gameObject.activeInHierarchy; }
		}
	}
}
