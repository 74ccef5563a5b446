// Stand-in for 2D Toolkit's camera (tk2dCamera, tk2dCameraAnchor); not the library: it keeps its native resolution
// and zoom, and takes the target resolution from the screen.
using UnityEngine;

public class tk2dCamera : MonoBehaviour
{
	public int nativeResolutionWidth = 640;
	public int nativeResolutionHeight = 960;

	[SerializeField] private float _zoomFactor = 1f;

	public Vector2 NativeResolution
	{
		get { return new Vector2(nativeResolutionWidth, nativeResolutionHeight); }
	}

	public Vector2 TargetResolution
	{
		get { return new Vector2(Screen.width, Screen.height); }
	}

	public float ZoomFactor
	{
		get { return _zoomFactor; }
		set { _zoomFactor = value; }
	}
}

public class tk2dCameraAnchor : MonoBehaviour
{
}
