// Stand-in for Unity's Object.Instantiate copying (UnityEngine): a deep copy of a hierarchy and its components.
// Scripts' serialized fields are copied (stand-in components: all their fields but delegates); references into
// the copied hierarchy are pointed at the copies; arrays, lists and [Serializable] objects are copied too.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Cloner
	{
		internal static Object Clone(Object original)
		{
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			if (original is GameObject go)
			{
				return CloneHierarchy(go, map);
			}
			if (original is Component c)
			{
				CloneHierarchy(c.gameObject, map);
				return (Object)map[c];
			}
			Object copy = original.ShallowCopy();
			copy.name = original.name + "(Clone)";
			return copy;
		}

		private static GameObject CloneHierarchy(GameObject original, Dictionary<object, object> map)
		{
			GameObject root = CopyStructure(original, null, map);
			root.name = original.name + "(Clone)";
			root.transform.localPosition = original.transform.position;
			root.transform.localEulerAngles = original.transform.eulerAngles;
			root.transform.localScale = original.transform.localScale;
			foreach (KeyValuePair<object, object> pair in map)
			{
				if (pair.Key is Component && !(pair.Key is Transform))
				{
					CopyFields(pair.Key, pair.Value, map, 0);
				}
			}
			root.SetActive(original.activeSelf);
			return root;
		}

		// New objects and components with no message sent yet: the root stays inactive until the fields are copied.
		private static GameObject CopyStructure(GameObject original, Transform parent, Dictionary<object, object> map)
		{
			GameObject copy = new GameObject(original.name);
			copy.SetActive(false);
			copy.layer = original.layer;
			map[original] = copy;
			map[original.transform] = copy.transform;
			if (!ReferenceEquals(parent, null))
			{
				copy.transform.SetParent(parent, false);
				copy.transform.localPosition = original.transform.localPosition;
				copy.transform.localEulerAngles = original.transform.localEulerAngles;
				copy.transform.localScale = original.transform.localScale;
				copy.SetActive(original.activeSelf);
			}
			foreach (Component c in original.components.ToArray())
			{
				if (!(c is Transform) && Object.IsAlive(c))
				{
					Component cc = copy.AddComponentSilently(c.GetType(), false);
					if (c is Behaviour b)
					{
						((Behaviour)cc).enabled = b.enabled;
					}
					map[c] = cc;
				}
			}
			foreach (Transform child in original.transform.children.ToArray())
			{
				CopyStructure(child.gameObject, copy.transform, map);
			}
			return copy;
		}

		private static bool IsEngineBase(Type t)
		{
			return t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour);
		}

		private static void CopyFields(object from, object to, Dictionary<object, object> map, int depth)
		{
			for (Type t = from.GetType(); t != null && t != typeof(object) && !IsEngineBase(t); t = t.BaseType)
			{
				bool all = t.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (typeof(Delegate).IsAssignableFrom(f.FieldType) || (!all && !SerializedFields.IsSerialized(f)))
					{
						continue;
					}
					f.SetValue(to, CopyValue(f.GetValue(from), map, depth));
				}
			}
		}

		private static object CopyValue(object value, Dictionary<object, object> map, int depth)
		{
			if (value == null || value is string || value is Delegate)
			{
				return value is Delegate ? null : value;
			}
			if (value is Object o)
			{
				return map.TryGetValue(o, out object copy) ? copy : o;
			}
			Type t = value.GetType();
			// Nested objects deeper than eight levels are returned as they are, so the clone
			// shares them with the original, whereas Unity's copy never shares such objects.
			if (t.IsValueType || depth > 8)
			{
				return value;
			}
			if (value is Array array && array.Rank == 1)
			{
				Array copy = Array.CreateInstance(t.GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++)
				{
					copy.SetValue(CopyValue(array.GetValue(i), map, depth + 1), i);
				}
				return copy;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList copy = (IList)Activator.CreateInstance(t);
				foreach (object item in (IList)value)
				{
					copy.Add(CopyValue(item, map, depth + 1));
				}
				return copy;
			}
			if (SerializedFields.IsPlainSerializable(t))
			{
				object copy = SerializedFields.Create(t);
				CopyFields(value, copy, map, depth + 1);
				return copy;
			}
			// Any other reference type, for example a Dictionary, a HashSet or a multi-dimensional
			// array, is shared between original and clone here, whereas Unity's copy never hands
			// the clone the original's object.
			return value;
		}
	}
}
