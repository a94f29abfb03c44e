// Stand-in for the UI toolkit's helpers and input: the helpers (lookups, sound, bounds,
// springs), UICamera (hands the host's touches to the touched object as messages), the tweeners
// (UITweener, TweenAlpha), IgnoreTimeScale and UIDragObject's drag effects.
using System;
using UnityEngine;

// Small helpers on objects.
public static class NGUITools
{
	// The first T on the object or its parents, the object itself first; null when none.
	public static T FindInParents<T>(GameObject go) where T : Component
	{
		if (go == null)
		{
			return null;
		}
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			T comp = t.GetComponent<T>();
			if (comp != null)
			{
				return comp;
			}
		}
		return null;
	}

	// Prints the sound played; a null clip plays nothing.
	public static void PlaySound(AudioClip clip)
	{
		if (clip != null)
		{
			Console.WriteLine("Sound: " + clip.name);
		}
	}

	// The object's path from its root, "A/B/C".
	public static string GetHierarchy(GameObject go)
	{
		if (go == null)
		{
			return "";
		}
		string path = go.name;
		for (Transform t = go.transform.parent; t != null; t = t.parent)
		{
			path = t.name + "/" + path;
		}
		return path;
	}

	public static bool GetActive(GameObject go)
	{
		return go != null && go.activeInHierarchy;
	}
}

// Maths of the UI: widget bounds, keeping a view inside its content, springs.
public static class NGUIMath
{
	// World box around the active widgets of t and its children; a widget's box is its position
	// plus and minus half its world scale. No widget: an empty box at t's position.
	public static Bounds CalculateAbsoluteWidgetBounds(Transform t)
	{
		Bounds bounds = new Bounds(t.position, Vector3.zero);
		bool any = false;
		foreach (UIWidget w in t.GetComponentsInChildren<UIWidget>())
		{
			if (!w.enabled || !w.gameObject.activeInHierarchy)
			{
				continue;
			}
			Vector3 pos = w.transform.position;
			Vector3 scale = w.transform.lossyScale;
			Vector3 half = new Vector3(Math.Abs(scale.x) * 0.5f, Math.Abs(scale.y) * 0.5f, Math.Abs(scale.z) * 0.5f);
			if (!any)
			{
				bounds = new Bounds(pos, Vector3.zero);
				any = true;
			}
			bounds.Encapsulate(pos - half);
			bounds.Encapsulate(pos + half);
		}
		return bounds;
	}

	// How far the area (areaMin..areaMax) sticks out of the content rect (min..max), per axis:
	// negative past the low edge, positive past the high edge; when the area is larger than the
	// content, the offset of its centre from the content's centre.
	public static Vector2 ConstrainRect(Vector2 min, Vector2 max, Vector2 areaMin, Vector2 areaMax)
	{
		return new Vector2(Constrain(min.x, max.x, areaMin.x, areaMax.x), Constrain(min.y, max.y, areaMin.y, areaMax.y));
	}

	static float Constrain(float min, float max, float areaMin, float areaMax)
	{
		if (areaMax - areaMin > max - min)
		{
			return (areaMin + areaMax) * 0.5f - (min + max) * 0.5f;
		}
		if (areaMin < min)
		{
			return areaMin - min;
		}
		if (areaMax > max)
		{
			return areaMax - max;
		}
		return 0f;
	}

	// Moves from towards to; the higher the strength, the faster (frame-rate independent).
	public static float SpringLerp(float from, float to, float strength, float deltaTime)
	{
		return from + (to - from) * SpringFactor(strength, deltaTime);
	}

	// velocity is a move per 1/60 s. Returns this frame's move while the velocity decays at the
	// rate strength (a velocity v travels v * 60 / strength in all).
	public static Vector2 SpringDampen(ref Vector2 velocity, float strength, float deltaTime)
	{
		if (deltaTime <= 0f)
		{
			return Vector2.zero;
		}
		if (strength <= 0f)
		{
			return velocity * (deltaTime * 60f);
		}
		float decay = (float)Math.Exp(-strength * deltaTime);
		Vector2 move = velocity * ((1f - decay) * 60f / strength);
		velocity = velocity * decay;
		return move;
	}

	static float SpringFactor(float strength, float deltaTime)
	{
		if (deltaTime <= 0f || strength <= 0f)
		{
			return 0f;
		}
		return 1f - (float)Math.Exp(-strength * deltaTime);
	}
}

// The UI's input: the host presses, drags and releases objects; the touched object gets the
// messages OnHover, OnPress, OnDrag and OnClick.
public class UICamera : MonoBehaviour
{
	public enum ClickNotification
	{
		Always,
		BasedOnDelta
	}

	// One touch: how its release counts as a click, and how far it was dragged in all.
	public class MouseOrTouch
	{
		public ClickNotification clickNotification = ClickNotification.Always;
		public Vector2 totalDelta;
	}

	// A drag of at least this many pixels is no click when the notification is BasedOnDelta.
	const float ClickDragThreshold = 10f;

	public static MouseOrTouch currentTouch;
	public static Camera currentCamera;
	public static Vector2 lastTouchPosition;

	static GameObject mHovered;

	// True while the object is the one touched.
	public static bool IsHighlighted(GameObject go)
	{
		return go != null && mHovered != null && mHovered == go;
	}

	// The host touches the object: OnHover(true), then OnPress(true).
	public static void Press(GameObject go)
	{
		if (go == null)
		{
			return;
		}
		currentTouch = new MouseOrTouch();
		currentCamera = Camera.main;
		lastTouchPosition = currentCamera != null ? (Vector2)currentCamera.WorldToScreenPoint(go.transform.position) : Vector2.zero;
		mHovered = go;
		Notify(go, "OnHover", true);
		Notify(go, "OnPress", true);
	}

	// The host moves the touch by delta screen pixels: OnDrag(delta).
	public static void Drag(GameObject go, Vector2 delta)
	{
		if (go == null)
		{
			return;
		}
		if (currentTouch == null)
		{
			currentTouch = new MouseOrTouch();
		}
		currentTouch.totalDelta += delta;
		Notify(go, "OnDrag", delta);
		lastTouchPosition += delta;
	}

	// The host lets go: OnPress(false), OnClick unless the touch was a drag, then OnHover(false).
	public static void Release(GameObject go)
	{
		if (go == null)
		{
			return;
		}
		if (currentTouch == null)
		{
			currentTouch = new MouseOrTouch();
		}
		Notify(go, "OnPress", false);
		ClickNotification n = currentTouch.clickNotification;
		bool dragged = currentTouch.totalDelta.magnitude >= ClickDragThreshold;
		if (n == ClickNotification.Always || (n == ClickNotification.BasedOnDelta && !dragged))
		{
			Notify(go, "OnClick", null);
		}
		if (mHovered == go)
		{
			mHovered = null;
		}
		Notify(go, "OnHover", false);
	}

	static void Notify(GameObject go, string message, object arg)
	{
		if (go != null)
		{
			go.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
		}
	}
}

// Base of the tweens: runs over game time for duration seconds, sampling factor 0..1 each frame;
// at the end it samples 1, disables itself and calls onFinished.
public abstract class UITweener : MonoBehaviour
{
	public delegate void OnFinished(UITweener tween);

	public OnFinished onFinished;
	public float duration = 1f;

	float mFactor;

	// Gets or adds the tween T on the object and starts it over.
	public static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null)
		{
			comp = go.AddComponent<T>();
		}
		comp.duration = duration;
		comp.mFactor = 0f;
		comp.enabled = true;
		return comp;
	}

	public void Sample(float factor, bool isFinished)
	{
		OnUpdate(Mathf.Clamp(factor, 0f, 1f), isFinished);
	}

	protected abstract void OnUpdate(float factor, bool isFinished);

	protected void Update()
	{
		mFactor += duration > 0f ? Time.deltaTime / duration : 1f;
		if (mFactor < 1f)
		{
			Sample(mFactor, false);
			return;
		}
		mFactor = 1f;
		Sample(1f, true);
		// Disabled before the callback, so that the callback may start the tween again.
		enabled = false;
		if (onFinished != null)
		{
			onFinished(this);
		}
	}
}

// Fades the alpha of the object's panel, else of the first widget on it or its children.
public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	public float alpha
	{
		get
		{
			UIPanel panel = GetComponent<UIPanel>();
			if (panel != null)
			{
				return panel.alpha;
			}
			UIWidget widget = GetComponentInChildren<UIWidget>();
			return widget != null ? widget.alpha : 0f;
		}
		set
		{
			UIPanel panel = GetComponent<UIPanel>();
			if (panel != null)
			{
				panel.alpha = value;
				return;
			}
			UIWidget widget = GetComponentInChildren<UIWidget>();
			if (widget != null)
			{
				widget.alpha = value;
			}
		}
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		alpha = Mathf.Lerp(from, to, factor);
	}

	// Fades from the current alpha to alpha in duration seconds (at once when duration <= 0).
	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha comp = Begin<TweenAlpha>(go, duration);
		comp.from = comp.alpha;
		comp.to = alpha;
		if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}
}

// Base of components that move on real time, whatever the time scale.
public class IgnoreTimeScale : MonoBehaviour
{
	float mLastRealTime = -1f;

	// Real seconds since the last call (0 on the first).
	protected float UpdateRealTimeDelta()
	{
		float now = Time.realtimeSinceStartup;
		float delta = mLastRealTime < 0f ? 0f : Math.Max(0f, now - mLastRealTime);
		mLastRealTime = now;
		return delta;
	}
}

// The drag effects of draggable things.
public static class UIDragObject
{
	public enum DragEffect
	{
		None,
		MomentumAndSpring
	}
}
