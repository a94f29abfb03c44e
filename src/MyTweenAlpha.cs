/*
 * Fades a UIPanel on this object, or else the first UIWidget found in its children, by lerping
 * alpha between from and to as the inherited tweener advances its factor.
 */
using UnityEngine;

/// <summary>
/// Tween the object's alpha.
/// </summary>

[AddComponentMenu("NGUI/Tween/MyTweenAlpha")]
public class MyTweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	Transform mTrans;
	UIWidget mWidget;
	UIPanel mPanel;

	public float alpha
	{
		get
		{
			if (mWidget != null) return mWidget.alpha;
			if (mPanel != null) return mPanel.alpha;
			return 0f;
		}
		set
		{
			if (mWidget != null)
			{
				mWidget.alpha = value;
			}
			else if (mPanel != null)
			{
				mPanel.alpha = value;
			}
		}
	}

    void Awake()
    {
        mPanel = GetComponent<UIPanel>();
        // A widget is looked up only when no panel exists, so at most one target is set; with
        // neither, alpha reads 0 and writes are ignored.
        if (mPanel == null)
            mWidget = GetComponentInChildren<UIWidget>();
    }

	/// <summary>
	/// Tween's current value.
	/// </summary>

	override protected void OnUpdate (float factor, bool isFinished) { alpha = Mathf.Lerp(from, to, factor); }

	/// <summary>
	/// Start the tweening operation.
	/// </summary>

	static public MyTweenAlpha Begin (GameObject go, float duration, float fromAlfa, float toAlpha)
	{
		MyTweenAlpha comp = Begin<MyTweenAlpha>(go, duration);
		comp.from = fromAlfa;
		comp.to = toAlpha;

		// A zero or negative duration applies the end value at once (toAlpha 0 hides immediately),
		// then disables the component so it stops updating.
		if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}
}
