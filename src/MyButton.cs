/*
 * Turns NGUI press, click and hover events into SendMessage calls on messageTarget, using
 * functionName for a normal click and functionNameLongClick for a hold of longClickSecs seconds.
 * When a long click is set up, OnPress starts _LongClickProcessing, which OnPress or OnDrag can
 * cancel through the shared longClickPressedTime. A release before the hold completes sends the
 * short click and may pop up longClickHint. The button also fades its child widgets in and out
 * with alpha tweens, and ShowButtonTimeout hides it again after a delay.
 */
using UnityEngine;
using System.Collections;

public class MyButton : MonoBehaviour
{
	//configurable UI
	public float buttonShowDelay = 0.25f;
	public float buttonHideDelay = 0.10f;
	public float buttonAlfa = 0.6f;

	//processed by button
	public GameObject messageTarget;
	public string functionName;
	public string functionNameLongClick;
	public MyButton longClickHint;
	public enum Trigger { OnClick, OnMouseOver, OnMouseOut, OnPress, OnRelease, OnDoubleClick }
	public Trigger trigger = Trigger.OnClick;
	public bool includeChildren = false;
	public UIWidget hintMessageAnchorWidget;	//|||| fix position of hint message if screen is resized
	public GameObject background;	//for highlighting - can be defined
	public UIWidget[] childWidgets;
	public bool instantLongClickEvent;	//send event when button pressed if long click configured
	/// <summary>
	/// Long clicks count only from 1 second up; lower values leave the button with plain clicks.
	/// </summary>
	public float longClickSecs;			//long click if > 0 (can be configured only in the code)
	public AudioClip longClickSound;	//sound played on long click
	public AudioClip sendMessageSound;

	//internal
	private bool mStarted;
	private bool mHighlighted;
	private bool mVisible;
	private UIButton button;
	private UILabel label;
	private Animation mAnim;
	private bool isAnimationActive;
	/// <summary>
	/// 0 means not pressed; otherwise it holds the realtime of the press.
	/// </summary>
	private float longClickPressedTime;

	public bool ButtonVisible
	{
		get
		{
			return mVisible;
		}
		set
		{
			ShowHideButton(value);
		}
	}

	//text accessor
	public string text
	{
		get
		{
			if (!label)
			{
				return System.String.Empty;
			}
			return label.text;
		}
		set
		{
			if (label)
			{
				label.text = value;
			}
		}
	}

	public void ShowButtonTimeout(float secs)
	{
		if (!ButtonVisible)
		{
			ButtonVisible = true;
			StartCoroutine(_ShowButtonTimeout(secs));
		}
		else
		{
			// Already visible: the running timeout coroutine restarts its count from now.
			startTime = Time.realtimeSinceStartup;
		}
	}

	private float startTime;

	private IEnumerator _ShowButtonTimeout(float secs)
	{
		startTime = Time.realtimeSinceStartup;
		// Stays visible past secs while a long press is running, and stops early if the button is
		// hidden meanwhile.
		while (Time.realtimeSinceStartup - startTime < secs || longClickPressedTime > 0)
		{
			if (!ButtonVisible)
			{
				yield break;
			}
			yield return 0;
		}
		ButtonVisible = false;
	}

	private void Start()
	{
		mStarted = true;
	}
	
	private void Awake()
	{
		button = GetComponent<UIButton>();
		label = GetComponentInChildren<UILabel>();
		if (!background)
		{
			if (button)
			{
				background = button.tweenTarget;
			}
			if (!background)
			{
				UIWidget w = GetComponentInChildren<UIWidget>();
				background = w ? w.gameObject : null;
			}
		}
		mVisible = gameObject.activeSelf;
		childWidgets = GetComponentsInChildren<UIWidget>();
		mAnim = GetComponent<Animation>();
		isAnimationActive = mAnim && mAnim.enabled;
	}

	private void ShowHideButton(bool doVisible)
	{
		// Fades only on a change: showing uses buttonShowDelay and starts from alpha 0, and hiding
		// uses buttonHideDelay; OnFinished deactivates the object after a hide.
		if (doVisible != mVisible)
		{
			mVisible = doVisible;
			if (mVisible)
			{
				gameObject.SetActive(true);
				EnaDisableAnimation(true);
			}
			foreach (UIWidget w in childWidgets)
			{
				MyTweenAlpha twAlpha = MyTweenAlpha.Begin(w.gameObject,
					!mVisible ? buttonHideDelay : buttonShowDelay, !mVisible ? buttonAlfa : 0.0f, !doVisible ? 0.0f : buttonAlfa);

				if (mVisible)
				{
					twAlpha.alpha = 0.0f;
				}
				twAlpha.onFinished = OnFinished;
			}
		}
	}

	public void HideInstant()
	{
		mVisible = false;
		gameObject.SetActive(false);
		EnaDisableAnimation(false);
	}

	private void EnaDisableAnimation(bool enable)
	{
		if (mAnim)
		{
			mAnim.enabled = enable && isAnimationActive;
		}
	}

	private bool _isWorking;

	private IEnumerator _LongClickProcessing()
	{
		_isWorking = true;
		try
		{
			float secs;
			bool lastHorVisible = false;
			bool lastVertVisible = false;
			float deltaHor = 0;
			float deltaVert = 0;
			while (longClickPressedTime > 0)
			{	//can be canceled by releasing button
				yield return 0;
				if (longClickPressedTime <= 0)
				{	//released or moved meanwhile
					yield break;
				}
				secs = Time.realtimeSinceStartup - longClickPressedTime;
				if (longClickSecs > 0)
				{
					if (secs > longClickSecs)
					{
						// Cleared first, so the release that follows does not also send a short
						// click.
						longClickPressedTime = 0;
						Send(true);
						yield break;
					}
					if (hintMessageAnchorWidget)
					{
						// After 0.8 seconds the hint anchor shifts right by 1.2 sprite widths, and
						// after 1.7 seconds it also moves down.
						if (secs > 0.8)
						{
							if (!lastHorVisible)
							{
								lastHorVisible = true;
								UISprite sprite = hintMessageAnchorWidget as UISprite;
								if (sprite)
								{
									deltaHor = sprite.drawRegion.z * sprite.transform.localScale.x;
								}
							}
							hintMessageAnchorWidget.transform.localPosition = new Vector3(deltaHor * 1.2f, 0, 0);
						}
						if (secs > 1.7)
						{
							if (!lastVertVisible)
							{
								lastVertVisible = true;
								UISprite sprite = hintMessageAnchorWidget as UISprite;
								if (sprite)
								{
									UILabel label = longClickHint.GetComponentInChildren<UILabel>();
									deltaVert = -sprite.drawRegion.w * sprite.transform.localScale.y + label.transform.localPosition.y + 
										1.5f * longClickHint.transform.localScale.y * label.transform.localScale.y;
								}
							}
							hintMessageAnchorWidget.transform.localPosition = new Vector3(deltaHor * 1.2f, deltaVert, 0);
						}
					}
				}
			}
		}
		finally
		{
			// Runs on every exit, including the yield break paths.
			_isWorking = false;
		}
	}
	
	private void OnFinished(UITweener tween)
	{
		if (gameObject.activeSelf)
		{
			if (!mVisible)
			{
				gameObject.SetActive(false);
				EnaDisableAnimation(false);
			}
		}
	}
	
	private void OnEnable()
	{
		if (mStarted && mHighlighted)
			OnHover(UICamera.IsHighlighted(gameObject));
	}

	private void OnHover(bool isOver)
	{
		if (enabled)
		{
			if ((isOver && trigger == Trigger.OnMouseOver) || (!isOver && trigger == Trigger.OnMouseOut))
			{
				Send(false);
			}
			mHighlighted = isOver;
		}
	}

	public void OnDrag(Vector2 delta)
	{
		// Any drag cancels a pending long click.
		longClickPressedTime = 0; //cancel if moved
	}

	private void OnPress(bool isPressed)
	{
		if (enabled)
		{
			// Without a long click, press and release fire only for their own triggers.
			if (!IsLongClickConfigured)
			{
				if ((isPressed && trigger == Trigger.OnPress) || (!isPressed && trigger == Trigger.OnRelease))
				{
					Send(false);
				}
			}
			else
			{
				if (instantLongClickEvent)
				{
					// With instantLongClickEvent, the long-click message is sent as soon as the
					// button is pressed.
					if (isPressed)
					{
						Send(true);
					}
				}
				else
				{
					// With longClickSecs at 3, a release after 1 second sends functionName.
					if (!isPressed && longClickPressedTime > 0)
					{	//released before the long click: a short click
						Send(false);
					}
					longClickPressedTime = !isPressed ? 0 : Time.realtimeSinceStartup;
					if (isPressed)
					{
						// Each press starts its own timing coroutine.
						StartCoroutine(_LongClickProcessing());
					}
				}
			}
		}
		// The button's animation stops on press and is re-enabled in OnClick.
		if (isPressed)
		{   //stop animation work
			EnaDisableAnimation(!isPressed);
		}
	}

	public bool IsLongClickConfigured
	{
		get
		{
			return longClickSecs >= 1;
		}
	}

	private void OnClick()
	{
		// With a long click set up, OnPress handles the short click, so OnClick sends nothing.
		if (enabled && trigger == Trigger.OnClick && !IsLongClickConfigured)
		{   //|||| non-continious
			Send(false);
		}
		EnaDisableAnimation(true);
	}
	
	private void OnDoubleClick()
	{
		if (enabled && trigger == Trigger.OnDoubleClick)
		{
			Send(false);
		}
	}

	private void Send(bool isLongClick)
	{
		string functionName = isLongClick ? functionNameLongClick : this.functionName;
		if (messageTarget == null)
		{   //|||| script was attached to common game object - Facebook Login etc
			// Without a target, messages go to this object itself.
			messageTarget = gameObject;
		}
		if (sendMessageSound)
		{
			Utils.PlaySound(sendMessageSound);
		}
		Debug.Log("Send: " + functionName);
		if (!string.IsNullOrEmpty(functionName))
		{
			if (includeChildren)
			{
				// Sends to the target and to every object under it.
				Transform[] trList = messageTarget.GetComponentsInChildren<Transform>();
				for (int i = 0, imax = trList.Length; i < imax; ++i)
				{
					Transform t = trList[i];
					// This button's gameObject is the argument, which is how handlers such as
					// Exam.OnCardClicked learn which object was tapped.
					t.gameObject.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
				}
			}
			else
				messageTarget.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
		}
		// A short click on a button with a hint shows the hint for 1.8 seconds, anchored to
		// hintMessageAnchorWidget when one is set.
		if (longClickHint && !isLongClick)
		{
			if (hintMessageAnchorWidget)
			{
				UIAnchor anchor = longClickHint.GetComponent<UIAnchor>();
				if (anchor)
				{
					anchor.widgetContainer = hintMessageAnchorWidget;
				}
			}
			longClickHint.ShowButtonTimeout(1.8f);	//hide hint message after 1.8 seconds
		}
	}
}
