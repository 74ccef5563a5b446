// Stand-in for Unity's Object (UnityEngine); not the engine, just enough to run the scripts.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum HideFlags
	{
		None = 0,
		DontSave = 52
	}

	public class Object
	{
		private string _name;
		internal bool destroyed;

		public virtual string name
		{
			// Reading the name of a destroyed object works here, unlike Unity, which throws.
			get { return _name; }
			set { _name = value; }
		}

		public HideFlags hideFlags { get; set; }

		internal Object ShallowCopy()
		{
			return (Object)MemberwiseClone();
		}

		internal static bool IsAlive(Object o)
		{
			return !ReferenceEquals(o, null) && !o.destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aliveA = IsAlive(a);
			bool aliveB = IsAlive(b);
			if (!aliveA || !aliveB)
			{
				return aliveA == aliveB && (!aliveA || ReferenceEquals(a, b));
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return IsAlive(o);
		}

		public override bool Equals(object other)
		{
			if (other is Object o)
			{
				return this == o;
			}
			return other == null && destroyed;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		public static Object Instantiate(Object original)
		{
			if (!IsAlive(original))
			{
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			return Cloner.Clone(original);
		}

		public static void Destroy(Object obj)
		{
			if (IsAlive(obj))
			{
				EngineLoop.QueueDestroy(obj);
			}
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (Object o in EngineLoop.FindAll(typeof(T)))
			{
				return (T)o;
			}
			return null;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<T> found = new List<T>();
			foreach (Object o in EngineLoop.FindAll(typeof(T)))
			{
				found.Add((T)o);
			}
			return found.ToArray();
		}
	}
}
