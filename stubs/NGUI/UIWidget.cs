// Stand-in for NGUI's widgets (UIWidget, UILabel, UISprite, UITexture); not the library: they keep colour, size,
// depth, text and sprite name, and draw nothing.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	[SerializeField] private Color _color = Color.white;
	[SerializeField] private int _width = 100;
	[SerializeField] private int _height = 100;
	[SerializeField] private int _depth;

	public Color color
	{
		get { return _color; }
		set { _color = value; }
	}

	public int width
	{
		get { return _width; }
		set { _width = value; }
	}

	public int height
	{
		get { return _height; }
		set { _height = value; }
	}

	public int depth
	{
		get { return _depth; }
		set { _depth = value; }
	}
}

public class UILabel : UIWidget
{
	[SerializeField] private string _text = string.Empty;

	public string text
	{
		get { return _text; }
		set { _text = value ?? string.Empty; }
	}
}

public class UISprite : UIWidget
{
	[SerializeField] private string _spriteName = string.Empty;

	public string spriteName
	{
		get { return _spriteName; }
		set { _spriteName = value; }
	}
}

public class UITexture : UIWidget
{
}
