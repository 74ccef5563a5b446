// Stand-in for NGUI's UIButton; not the library: it keeps its state colours and sprite, and shows its state on the
// widget of its own object. Being enabled is its collider's state when it has one.
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public Color hover = new Color(0.88f, 0.78f, 0.59f, 1f);
	public Color pressed = new Color(0.72f, 0.64f, 0.48f, 1f);
	public Color disabledColor = new Color(0.5f, 0.5f, 0.5f, 1f);

	private Color _defaultColor;
	private bool _defaultKnown;
	private bool _isEnabled = true;
	private string _normalSprite;

	// Unless set, the normal colour is the one the widget had when the button first needed it.
	public Color defaultColor
	{
		get
		{
			if (!_defaultKnown)
			{
				UIWidget widget = GetComponent<UIWidget>();
				_defaultColor = widget != null ? widget.color : Color.white;
				_defaultKnown = true;
			}
			return _defaultColor;
		}
		set
		{
			_defaultColor = value;
			_defaultKnown = true;
		}
	}

	public virtual bool isEnabled
	{
		get
		{
			Collider2D box = GetComponent<Collider2D>();
			return box != null ? box.enabled : _isEnabled;
		}
		set
		{
			_isEnabled = value;
			Collider2D box = GetComponent<Collider2D>();
			if (box != null)
			{
				box.enabled = value;
			}
		}
	}

	public string normalSprite
	{
		get { return _normalSprite; }
		set
		{
			_normalSprite = value;
			UISprite sprite = GetComponent<UISprite>();
			if (sprite != null)
			{
				sprite.spriteName = value;
			}
		}
	}

	public void UpdateColor(bool instant)
	{
		Color normal = defaultColor;
		UIWidget widget = GetComponent<UIWidget>();
		if (widget == null)
		{
			return;
		}
		Color target = isEnabled ? normal : disabledColor;
		if (instant)
		{
			widget.color = target;
		}
		else
		{
			TweenColor.Begin(gameObject, 0.15f, target);
		}
	}
}
