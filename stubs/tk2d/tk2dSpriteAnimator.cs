// Stands in for 2D Toolkit's tk2dSpriteAnimator: plays a clip of Library (the first is the default clip)
// once, stepping its frames in Update at the clip's fps, and raises AnimationEventTriggered for each
// frame reached whose eventInfo is not empty.
using System;
using System.Collections.Generic;
using UnityEngine;

public class tk2dSpriteAnimator : MonoBehaviour
{
	public List<tk2dSpriteAnimationClip> Library = new List<tk2dSpriteAnimationClip>();
	public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip, int> AnimationEventTriggered;
	public tk2dSpriteAnimationClip CurrentClip;
	public bool IsPlaying;
	public int CurrentFrame = -1;
	float clipTime;

	public void Play ()
	{
		PlayFrom(0);
	}

	public void Play (string name)
	{
		PlayClip(Library.Find(clip => clip.name == name), 0);
	}

	public void PlayFrom (float clipStartTime)
	{
		PlayClip(CurrentClip ?? (Library.Count > 0 ? Library[0] : null), clipStartTime);
	}

	// A clip that is not in the Library is not played (logged).
	void PlayClip (tk2dSpriteAnimationClip clip, float clipStartTime)
	{
		if (clip == null) {
			Debug.Log("tk2dSpriteAnimator " + name + ": no such clip");
			return;
		}
		CurrentClip = clip;
		clipTime = clipStartTime;
		CurrentFrame = (int)(clipStartTime * clip.fps) - 1;
		IsPlaying = true;
	}

	void Update ()
	{
		if (!IsPlaying) return;
		tk2dSpriteAnimationClip clip = CurrentClip;
		int last = Mathf.Min((int)(clipTime * clip.fps), clip.frames.Length - 1);
		clipTime += Time.deltaTime;
		while (CurrentFrame < last && IsPlaying && clip == CurrentClip) {
			CurrentFrame++;
			if (!string.IsNullOrEmpty(clip.frames[CurrentFrame].eventInfo) && AnimationEventTriggered != null) {
				AnimationEventTriggered(this, clip, CurrentFrame);
			}
		}
		if (clip == CurrentClip && CurrentFrame == clip.frames.Length - 1) {
			IsPlaying = false;
		}
	}
}
