// Stand-in for iTween (ValueTo, MoveTo, Stop); not the plug-in: each tween is a component on its target that runs
// linearly in Update (easing is ignored) and removes itself when done.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	private Hashtable _args;
	private bool _move;
	private bool _local;
	private bool _begun;
	private float _time;
	private float _delay;
	private float _elapsed;
	private float _from;
	private float _to;
	private Vector3 _start;
	private Vector3 _end;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			table[args[i]] = args[i + 1];
		}
		return table;
	}

	public static void ValueTo(GameObject target, Hashtable args)
	{
		iTween tween = Launch(target, args, false);
		// Only numeric from and to values work here; iTween's ValueTo also tweens Vector2,
		// Vector3, Color and Rect values.
		tween._from = Number(args, "from", 0f);
		tween._to = Number(args, "to", 0f);
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		iTween tween = Launch(target, args, true);
		tween._local = args["islocal"] is bool && (bool)args["islocal"];
		tween._end = (Vector3)args["position"];
	}

	public static void Stop(GameObject target)
	{
		foreach (iTween tween in target.GetComponents<iTween>())
		{
			tween.enabled = false;
			Destroy(tween);
		}
	}

	private static iTween Launch(GameObject target, Hashtable args, bool move)
	{
		iTween tween = target.AddComponent<iTween>();
		tween._args = args;
		tween._move = move;
		tween._time = Number(args, "time", 1f);
		tween._delay = Number(args, "delay", 0f);
		return tween;
	}

	private static float Number(Hashtable args, string key, float fallback)
	{
		object value = args[key];
		return value == null ? fallback : Convert.ToSingle(value);
	}

	private void Update()
	{
		_elapsed += Time.deltaTime;
		if (_elapsed < _delay)
		{
			return;
		}
		if (!_begun)
		{
			_begun = true;
			_start = _local ? transform.localPosition : transform.position;
		}
		float t = _time > 0f ? Mathf.Clamp01((_elapsed - _delay) / _time) : 1f;
		if (_move)
		{
			Vector3 position = Vector3.Lerp(_start, _end, t);
			if (_local)
			{
				transform.localPosition = position;
			}
			else
			{
				transform.position = position;
			}
		}
		else if (_args["onupdate"] is string)
		{
			GameObject target = _args["onupdatetarget"] as GameObject;
			(target != null ? target : gameObject).SendMessage((string)_args["onupdate"], _from + (_to - _from) * t);
		}
		// Ends without any oncomplete message; iTween sends the one named in the hash when a tween
		// finishes.
		if (t >= 1f)
		{
			enabled = false;
			Destroy(this);
		}
	}
}
