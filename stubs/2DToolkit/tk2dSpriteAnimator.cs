// Stand-in for 2D Toolkit's sprite animation (tk2dSpriteAnimator, tk2dSpriteAnimation, tk2dSpriteAnimationClip,
// tk2dSpriteAnimationFrame); not the library: the animator steps its clip by the clip's fps in Update, shows each
// frame's sprite id on its sprite, wraps loop clips and raises AnimationCompleted when a once clip ends.
using System;
using UnityEngine;

[Serializable]
public class tk2dSpriteAnimationFrame
{
	/// <summary>
	/// A frame here keeps only a sprite id, shown on the sprite's current collection; in 2D Toolkit
	/// a frame also names its own sprite collection and can trigger a frame event.
	/// </summary>
	public int spriteId;
}

[Serializable]
public class tk2dSpriteAnimationClip
{
	/// <summary>
	/// Only two wrap modes exist here, while 2D Toolkit's clip also has LoopSection, PingPong,
	/// RandomFrame, RandomLoop and Single.
	/// </summary>
	public enum WrapMode
	{
		Loop,
		Once
	}

	public string name = string.Empty;
	public tk2dSpriteAnimationFrame[] frames = new tk2dSpriteAnimationFrame[0];
	public float fps = 30f;
	public WrapMode wrapMode = WrapMode.Loop;
}

public class tk2dSpriteAnimation : MonoBehaviour
{
	public tk2dSpriteAnimationClip[] clips = new tk2dSpriteAnimationClip[0];

	public tk2dSpriteAnimationClip GetClipByName(string name)
	{
		foreach (tk2dSpriteAnimationClip clip in clips)
		{
			if (clip != null && clip.name == name)
			{
				return clip;
			}
		}
		return null;
	}
}

[RequireComponent(typeof(tk2dBaseSprite))]
public class tk2dSpriteAnimator : MonoBehaviour
{
	public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;

	private tk2dSpriteAnimation _library;
	private tk2dSpriteAnimationClip _clip;
	private float _clipTime;
	private bool _playing;

	public tk2dSpriteAnimation Library
	{
		get { return _library; }
		set { _library = value; }
	}

	public tk2dBaseSprite Sprite
	{
		get { return GetComponent<tk2dBaseSprite>(); }
	}

	public tk2dSpriteAnimationClip CurrentClip
	{
		get { return _clip; }
	}

	public tk2dSpriteAnimationClip GetClipByName(string name)
	{
		return _library == null ? null : _library.GetClipByName(name);
	}

	// The current clip, or the library's first one; a clip already playing goes on.
	public void Play()
	{
		Play(CurrentOrDefault(), 0f, false);
	}

	public void Play(string name)
	{
		Play(GetClipByName(name), 0f, false);
	}

	public void PlayFrom(float clipStartTime)
	{
		Play(CurrentOrDefault(), clipStartTime, true);
	}

	public void PlayFrom(string name, float clipStartTime)
	{
		Play(GetClipByName(name), clipStartTime, true);
	}

	public void PlayFromFrame(string name, int frame)
	{
		tk2dSpriteAnimationClip clip = GetClipByName(name);
		if (clip != null && clip.fps > 0f)
		{
			Play(clip, frame / clip.fps, true);
		}
	}

	public void StopAndResetFrame()
	{
		_playing = false;
		_clipTime = 0f;
		if (_clip != null)
		{
			ShowFrame();
		}
	}

	private tk2dSpriteAnimationClip CurrentOrDefault()
	{
		if (_clip == null && _library != null && _library.clips.Length > 0)
		{
			return _library.clips[0];
		}
		return _clip;
	}

	private void Play(tk2dSpriteAnimationClip clip, float clipTime, bool restart)
	{
		if (clip == null || (!restart && _playing && clip == _clip))
		{
			return;
		}
		_clip = clip;
		_clipTime = clipTime;
		_playing = true;
		ShowFrame();
	}

	private void Update()
	{
		if (!_playing || _clip == null)
		{
			return;
		}
		_clipTime += Time.deltaTime;
		ShowFrame();
		if (_clip.wrapMode == tk2dSpriteAnimationClip.WrapMode.Once && _clipTime * _clip.fps >= _clip.frames.Length)
		{
			_playing = false;
			if (AnimationCompleted != null)
			{
				AnimationCompleted(this, _clip);
			}
		}
	}

	private void ShowFrame()
	{
		int count = _clip.frames.Length;
		tk2dBaseSprite sprite = Sprite;
		if (count == 0 || sprite == null)
		{
			return;
		}
		int index = Mathf.FloorToInt(_clipTime * _clip.fps);
		if (_clip.wrapMode == tk2dSpriteAnimationClip.WrapMode.Once)
		{
			index = Mathf.Clamp(index, 0, count - 1);
		}
		else
		{
			index = (index % count + count) % count;
		}
		if (_clip.frames[index] != null)
		{
			sprite.spriteId = _clip.frames[index].spriteId;
		}
	}
}
