// Stand-in for Unity's GameObject (UnityEngine); not the engine, just enough to run the scripts.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		private bool _activeSelf = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			EngineLoop.Register(this);
		}

		public Transform transform { get; private set; }

		/// <summary>
		/// Any int is kept here, whereas Unity rejects a layer outside 0 to 31 with an error.
		/// </summary>
		public int layer { get; set; }

		public bool activeSelf
		{
			get { return _activeSelf; }
		}

		public bool activeInHierarchy
		{
			get
			{
				Transform parent = transform.parent;
				return _activeSelf && (ReferenceEquals(parent, null) || parent.gameObject.activeInHierarchy);
			}
		}

		public void SetActive(bool value)
		{
			if (_activeSelf != value)
			{
				_activeSelf = value;
				RefreshActivation();
			}
		}

		// Sends Awake/OnEnable/OnDisable to this hierarchy after its activity may have changed.
		internal void RefreshActivation()
		{
			bool active = activeInHierarchy;
			foreach (Component c in components.ToArray())
			{
				c.RefreshActivation(active);
			}
			foreach (Transform child in transform.children.ToArray())
			{
				child.gameObject.RefreshActivation();
			}
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType)
		{
			Component c = AddComponentSilently(componentType, true);
			c.RefreshActivation(activeInHierarchy);
			return c;
		}

		// Adds the component (and what [RequireComponent] names) without sending it any message.
		internal Component AddComponentSilently(Type componentType, bool required)
		{
			if (componentType == typeof(Transform))
			{
				return transform;
			}
			if (required)
			{
				foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
				{
					foreach (Type t in req.Types)
					{
						if (t != null && GetComponent(t) == null)
						{
							AddComponent(t);
						}
					}
				}
			}
			Component c = (Component)Activator.CreateInstance(componentType, true);
			c.gameObject = this;
			components.Add(c);
			EngineLoop.Register(c);
			return c;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
			{
				if (type.IsInstanceOfType(c) && IsAlive(c))
				{
					return c;
				}
			}
			return null;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
			{
				if (c is T found && IsAlive(c))
				{
					return found;
				}
			}
			return default(T);
		}

		public T[] GetComponents<T>()
		{
			List<T> found = new List<T>();
			foreach (Component c in components)
			{
				if (c is T t && IsAlive(c))
				{
					found.Add(t);
				}
			}
			return found.ToArray();
		}

		public T GetComponentInChildren<T>()
		{
			T[] found = GetComponentsInChildren<T>(false);
			return found.Length > 0 ? found[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			List<T> found = new List<T>();
			CollectInChildren(found, includeInactive);
			return found.ToArray();
		}

		private void CollectInChildren<T>(List<T> found, bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy)
			{
				return;
			}
			found.AddRange(GetComponents<T>());
			foreach (Transform child in transform.children)
			{
				child.gameObject.CollectInChildren(found, includeInactive);
			}
		}

		// Calls the method of that name (public or private, 0 or 1 parameter) on every component.
		public void SendMessage(string methodName, object value = null)
		{
			if (!activeInHierarchy)
			{
				return;
			}
			foreach (Component c in components.ToArray())
			{
				if (c is MonoBehaviour behaviour && IsAlive(c))
				{
					Messages.Send(behaviour, methodName, value);
				}
			}
		}
	}
}
