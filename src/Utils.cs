using UnityEngine;
using System.Collections.Generic;

// Small helpers shared by the game's scripts.
public static class Utils
{
	//------------------------------------------------
	// True when secs of real time have passed since start; then start is set to now
	public static bool IsTimeoutReached(ref float start, float secs)
	{
		float now = Time.realtimeSinceStartup;
		if (now - start >= secs)
		{
			start = now;
			return true;
		}
		return false;
	}

	//------------------------------------------------
	// True when the screen size differs from saved; saved takes the new size
	public static bool IsScreenResolutionChanged(ref Vector2 saved)
	{
		bool isChanged = (saved.x != Screen.width) || (saved.y != Screen.height);
		if (isChanged)
		{
			saved.x = Screen.width;
			saved.y = Screen.height;
		}
		return isChanged;
	}

	//------------------------------------------------
	// True once every n calls
	public static bool CheckIdle(ref int counter, int n)
	{
		counter++;
		if (counter >= n)
		{
			counter = 0;
			return true;
		}
		return false;
	}

	//------------------------------------------------
	public static void PlaySound(AudioClip clip)
	{
		if (clip)
		{
			NGUITools.PlaySound(clip);
		}
	}

	//------------------------------------------------
	// Plays the clip through the given source (without one, as a plain UI sound)
	public static void PlaySound(AudioClip clip, float volume, float pitch, AudioSource source)
	{
		if (!clip)
		{
			return;
		}
		if (!source)
		{
			PlaySound(clip);
			return;
		}
		source.Stop();
		source.clip = clip;
		source.volume = volume;
		source.pitch = pitch;
		source.Play();
	}

	//------------------------------------------------
	// An empty clip name plays the default clip; backward runs it from its end to its start
	public static void PlayAnimation(Animation anim, string clipName, bool forward)
	{
		if (!anim)
		{
			return;
		}
		if (string.IsNullOrEmpty(clipName))
		{
			if (!anim.clip)
			{
				return;
			}
			clipName = anim.clip.name;
		}
		AnimationState state = anim[clipName];
		if (state == null)
		{
			return;
		}
		float speed = Mathf.Abs(state.speed);
		if (speed == 0)
		{
			speed = 1;
		}
		state.speed = forward ? speed : -speed;
		state.time = forward ? 0 : state.length;
		anim.Play(clipName);
	}

	//------------------------------------------------
	public static void DestroyAllChilds(Transform parent)
	{
		for (int i = parent.childCount - 1; i >= 0; i--)
		{
			Object.Destroy(parent.GetChild(i).gameObject);
		}
	}

	//------------------------------------------------
	public static void Shuffle<T>(List<T> list)
	{
		for (int i = list.Count - 1; i > 0; i--)
		{
			int j = Random.Range(0, i + 1);
			T tmp = list[i];
			list[i] = list[j];
			list[j] = tmp;
		}
	}
}
