using System;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Tortavel.ToolKit
{
	/// <summary>
	/// Plain (non-MonoBehaviour) singleton, created on first use of Instance.
	/// </summary>
	public class SimpleSingleton<T> where T : class, new()
	{
		private static T _instance;

		public static T Instance
		{
			get
			{
				if (_instance == null)
				{
					// Published before its constructor runs: constructors of singletons reach other
					// singletons, and one that reaches back here gets this object, not a second one.
					T created = (T)RuntimeHelpers.GetUninitializedObject(typeof(T));
					_instance = created;
					try
					{
						typeof(T).GetConstructor(Type.EmptyTypes).Invoke(created, BindingFlags.DoNotWrapExceptions, null, null, null);
					}
					catch
					{
						_instance = null;
						throw;
					}
				}

				return _instance;
			}
		}
	}
}
