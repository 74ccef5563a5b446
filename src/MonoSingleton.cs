using UnityEngine;

/// <summary>
/// Scene singleton: instance is the scene's object of type T (or a new one on its own GameObject),
/// initialised once on first access.
/// </summary>
public class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T _instance;

	private bool _initialized;

	public static T instance
	{
		get
		{
			// A destroyed object compares equal to null, so a new scene is searched again.
			if (_instance == null)
			{
				_instance = Object.FindObjectOfType<T>();
				if (_instance == null)
				{
					_instance = new GameObject(typeof(T).Name).AddComponent<T>();
				}
			}

			MonoSingleton<T> singleton = _instance as MonoSingleton<T>;
			if (singleton != null && !singleton._initialized)
			{
				singleton._initialized = true;
				singleton.Init();
			}

			return _instance;
		}
	}

	public virtual void Init()
	{
	}
}
