// Stand-in for Unity's scene loading (UnityEngine); SceneLoader is the stand-in's own helper, not a Unity API:
// what a scene file would have set, minus the art, is a blank placeholder of the declared type.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public static class SceneLoader
	{
		private const int MaxDepth = 4;

		public static void FillReferences(GameObject root)
		{
			foreach (Component c in root.GetComponentsInChildren<Component>(true))
			{
				if (!(c is Transform))
				{
					Fill(c, c.gameObject, 0);
				}
			}
		}

		private static void Fill(object target, GameObject owner, int depth)
		{
			for (Type t = target.GetType(); t != null && t != typeof(object) && !SerializedFields.IsEngineType(t); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!SerializedFields.IsSerialized(f))
					{
						continue;
					}
					object value = f.GetValue(target);
					Type ft = f.FieldType;
					if (value != null)
					{
						FillInside(value, owner, depth);
						continue;
					}
					if (typeof(Object).IsAssignableFrom(ft))
					{
						value = Placeholder(ft, f.Name, owner, depth + 1);
					}
					else if (ft.IsArray)
					{
						value = Array.CreateInstance(ft.GetElementType(), 0);
					}
					else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))
					{
						value = Activator.CreateInstance(ft);
					}
					else if (SerializedFields.IsPlainSerializable(ft) && depth < MaxDepth)
					{
						value = SerializedFields.Create(ft);
						Fill(value, owner, depth + 1);
					}
					if (value != null)
					{
						f.SetValue(target, value);
					}
				}
			}
		}

		// Existing [Serializable] objects, alone or in arrays and lists, get their own null references filled.
		private static void FillInside(object value, GameObject owner, int depth)
		{
			if (depth >= MaxDepth || value is string || value is Object)
			{
				return;
			}
			if (value is IList list)
			{
				foreach (object item in list)
				{
					if (item != null && SerializedFields.IsPlainSerializable(item.GetType()))
					{
						Fill(item, owner, depth + 1);
					}
				}
			}
			else if (SerializedFields.IsPlainSerializable(value.GetType()))
			{
				Fill(value, owner, depth + 1);
			}
		}

		private static Object Placeholder(Type type, string name, GameObject owner, int depth)
		{
			Type concrete = SerializedFields.Concrete(type);
			if (depth > MaxDepth || concrete == null)
			{
				return null;
			}
			if (concrete == typeof(GameObject))
			{
				GameObject blank = new GameObject(name);
				blank.transform.SetParent(owner.transform, false);
				return blank;
			}
			if (typeof(Component).IsAssignableFrom(concrete))
			{
				GameObject go = new GameObject(name);
				go.SetActive(false);
				go.transform.SetParent(owner.transform, false);
				Component c = go.AddComponent(concrete);
				foreach (Component each in go.components.ToArray())
				{
					if (!(each is Transform))
					{
						Fill(each, go, depth);
					}
				}
				go.SetActive(true);
				return c;
			}
			Object asset = (Object)SerializedFields.Create(concrete);
			asset.name = name;
			Fill(asset, owner, depth);
			return asset;
		}
	}

	// Unity's serialization rule, shared by the scene loader and Instantiate.
	internal static class SerializedFields
	{
		internal static bool IsSerialized(FieldInfo f)
		{
			return (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsDefined(typeof(NonSerializedAttribute), false)
				&& !f.IsInitOnly && !f.IsLiteral && IsSerializableType(f.FieldType);
		}

		private static bool IsSerializableType(Type t)
		{
			if (t.IsArray)
			{
				// Nested arrays pass here, though Unity does not serialize an array whose elements
				// are themselves arrays or lists.
				return t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType());
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				// Lists of lists or of arrays pass here, though Unity does not serialize such
				// nested collections.
				return IsSerializableType(t.GetGenericArguments()[0]);
			}
			// Any non-generic struct counts here, while Unity serializes a user-defined struct
			// only when it is marked [Serializable].
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || (t.IsValueType && !t.IsGenericType) || typeof(Object).IsAssignableFrom(t) || IsPlainSerializable(t);
		}

		internal static bool IsPlainSerializable(Type t)
		{
			return t.IsClass && !t.IsAbstract && !t.IsGenericTypeDefinition && t.IsDefined(typeof(SerializableAttribute), false)
				&& t.Assembly != typeof(object).Assembly && !typeof(Delegate).IsAssignableFrom(t) && !typeof(Object).IsAssignableFrom(t);
		}

		internal static bool IsEngineType(Type t)
		{
			return t.Namespace == "UnityEngine" && t.Assembly == typeof(Object).Assembly;
		}

		// The declared type, or for an abstract one its first concrete subclass from the same library.
		internal static Type Concrete(Type t)
		{
			if (!t.IsAbstract)
			{
				return t;
			}
			List<Type> candidates = new List<Type>();
			foreach (Type each in t.Assembly.GetTypes())
			{
				if (!each.IsAbstract && t.IsAssignableFrom(each) && each.GetConstructor(Type.EmptyTypes) != null)
				{
					candidates.Add(each);
				}
			}
			candidates.Sort((a, b) => string.CompareOrdinal(a.FullName, b.FullName));
			return candidates.Count > 0 ? candidates[0] : null;
		}

		internal static object Create(Type t)
		{
			ConstructorInfo ctor = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			return ctor != null ? ctor.Invoke(null) : RuntimeHelpers.GetUninitializedObject(t);
		}
	}
}
