// Stand-in for NGUI's UICamera event delivery; not the library: the host reports taps on an object, and events go
// out by SendMessage unless all UI input is blocked.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public static bool ignoreAllEvents;
	public static Vector2 lastTouchPosition;

	public static int touchCount { get; private set; }

	public static void Notify(GameObject go, string funcName, object obj)
	{
		if (!ignoreAllEvents && go != null)
		{
			go.SendMessage(funcName, obj);
		}
	}

	// Host side: one finger touches go at screenPosition and lifts; an object whose collider is off is not hit.
	public static void Press(GameObject go, Vector2 screenPosition)
	{
		Collider2D box = go != null ? go.GetComponent<Collider2D>() : null;
		if (box != null && !box.enabled)
		{
			return;
		}
		touchCount = 1;
		lastTouchPosition = screenPosition;
		Notify(go, "OnPress", true);
		Notify(go, "OnPress", false);
		touchCount = 0;
	}
}
