// Stand-in for EasyTouch's swipe gesture events; not the plug-in: the host reports a finished swipe and it is passed on.
using UnityEngine;

public class Gesture
{
	public float swipeLength;
	public Vector2 swipeVector;
}

public class EasyTouch
{
	public delegate void SwipeEndHandler(Gesture gesture);

	public static event SwipeEndHandler On_SwipeEnd;

	// Host side: a finger moved by swipeVector (screen pixels) and was lifted.
	public static void Swipe(Vector2 swipeVector)
	{
		if (On_SwipeEnd != null)
		{
			Gesture gesture = new Gesture();
			gesture.swipeVector = swipeVector;
			gesture.swipeLength = swipeVector.magnitude;
			On_SwipeEnd(gesture);
		}
	}
}
