// Stand-in for NGUI's tweens (UITweener, TweenColor, TweenPosition, TweenScale, TweenAlpha) and EventDelegate; not
// the library: a tween runs linearly in Update after its delay, then disables itself and calls its finished callbacks.
using UnityEngine;

public class EventDelegate
{
	public delegate void Callback();
}

public abstract class UITweener : MonoBehaviour
{
	public float delay;
	public float duration = 1f;

	private float _elapsed;
	private EventDelegate.Callback _onFinished;

	public void SetOnFinished(EventDelegate.Callback callback)
	{
		_onFinished = callback;
	}

	public void AddOnFinished(EventDelegate.Callback callback)
	{
		_onFinished += callback;
	}

	// Begin: the tween on go (reused, or added) restarts from the current value.
	protected static T Restart<T>(GameObject go, float duration) where T : UITweener
	{
		T tween = go.GetComponent<T>();
		if (tween == null)
		{
			tween = go.AddComponent<T>();
		}
		tween.duration = duration;
		tween._elapsed = 0f;
		tween.enabled = true;
		return tween;
	}

	protected abstract void Apply(float factor);

	protected void Update()
	{
		_elapsed += Time.deltaTime;
		if (_elapsed < delay)
		{
			return;
		}
		// A duration of zero or less reaches the end value here only at the first Update past the
		// delay. NGUI's Begin instead applies the end value at once and leaves the tween disabled.
		float factor = duration > 0f ? Mathf.Clamp01((_elapsed - delay) / duration) : 1f;
		Apply(factor);
		if (factor >= 1f)
		{
			enabled = false;
			if (_onFinished != null)
			{
				_onFinished();
			}
		}
	}
}

public class TweenColor : UITweener
{
	private Color _from;
	private Color _to;

	public static TweenColor Begin(GameObject go, float duration, Color color)
	{
		TweenColor tween = Restart<TweenColor>(go, duration);
		UIWidget widget = go.GetComponent<UIWidget>();
		tween._from = widget != null ? widget.color : color;
		tween._to = color;
		return tween;
	}

	protected override void Apply(float factor)
	{
		// Only a UIWidget on the same object is coloured here, while NGUI's TweenColor can also
		// drive other targets, such as a light or a renderer's material.
		UIWidget widget = GetComponent<UIWidget>();
		if (widget != null)
		{
			widget.color = Color.Lerp(_from, _to, factor);
		}
	}
}

public class TweenAlpha : UITweener
{
	private float _from;
	private float _to;

	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha tween = Restart<TweenAlpha>(go, duration);
		UIWidget widget = go.GetComponent<UIWidget>();
		tween._from = widget != null ? widget.color.a : alpha;
		tween._to = alpha;
		return tween;
	}

	protected override void Apply(float factor)
	{
		UIWidget widget = GetComponent<UIWidget>();
		if (widget != null)
		{
			Color c = widget.color;
			c.a = Mathf.Lerp(_from, _to, factor);
			widget.color = c;
		}
	}
}

public class TweenPosition : UITweener
{
	private Vector3 _from;
	private Vector3 _to;

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition tween = Restart<TweenPosition>(go, duration);
		tween._from = go.transform.localPosition;
		tween._to = pos;
		return tween;
	}

	protected override void Apply(float factor)
	{
		transform.localPosition = Vector3.Lerp(_from, _to, factor);
	}
}

public class TweenScale : UITweener
{
	private Vector3 _from;
	private Vector3 _to;

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		TweenScale tween = Restart<TweenScale>(go, duration);
		tween._from = go.transform.localScale;
		tween._to = scale;
		return tween;
	}

	protected override void Apply(float factor)
	{
		transform.localScale = Vector3.Lerp(_from, _to, factor);
	}
}
