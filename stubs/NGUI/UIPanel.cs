// Stand-in for NGUI's UIRoot, UIPanel, UIScrollView and NGUIMath; not the library: they keep their sizes, and widget
// bounds are measured from the widgets' local positions, scales and sizes (centre pivot, no rotation).
using UnityEngine;

public class UIRoot : MonoBehaviour
{
	public int manualHeight = 720;
}

public class UIPanel : MonoBehaviour
{
	[SerializeField] private float _height = 720f;

	public float height
	{
		get { return _height; }
		set { _height = value; }
	}
}

[RequireComponent(typeof(UIPanel))]
public class UIScrollView : MonoBehaviour
{
	public UIPanel panel
	{
		get { return GetComponent<UIPanel>(); }
	}
}

public static class NGUIMath
{
	public static Bounds CalculateRelativeWidgetBounds(Transform relativeTo)
	{
		bool any = false;
		Vector3 min = Vector3.zero;
		Vector3 max = Vector3.zero;
		foreach (UIWidget widget in relativeTo.GetComponentsInChildren<UIWidget>())
		{
			for (int corner = 0; corner < 4; corner++)
			{
				Vector3 point = new Vector3((corner & 1) == 0 ? -0.5f * widget.width : 0.5f * widget.width, (corner & 2) == 0 ? -0.5f * widget.height : 0.5f * widget.height, 0f);
				for (Transform t = widget.transform; t != null && t != relativeTo; t = t.parent)
				{
					point = Vector3.Scale(point, t.localScale) + t.localPosition;
				}
				min = any ? Vector3.Min(min, point) : point;
				max = any ? Vector3.Max(max, point) : point;
				any = true;
			}
		}
		Bounds bounds = new Bounds(Vector3.zero, Vector3.zero);
		if (any)
		{
			bounds.SetMinMax(min, max);
		}
		return bounds;
	}
}
