using UnityEngine;

/// <summary>
/// Helper script that makes it possible to drag the camera around.
/// </summary>

[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/Interaction/Draggable Camera")]
public class MyDraggableCamera : IgnoreTimeScale {
	/// <summary>
	/// Transform that will serve as bounds for the camera.
	/// </summary>

	public Transform rootForBounds;

	/// <summary>
	/// Scale applied to the drag delta.
	/// </summary>
	public Vector2 scale = Vector2.one;
	
	/// <summary>
	/// various drag effects
	/// </summary>
	public UIDragObject.DragEffect	dragEffect = UIDragObject.DragEffect.MomentumAndSpring;

	/// <summary>
	/// How much momentum gets applied when the press is released after dragging.
	/// </summary>

	public float momentumAmount = 35f;

	/// <summary>
	/// How much will the scroll wheel affect the final value.
	/// </summary>

	public float scrollWheelFactor = 0.0f;

	/// <summary>
	/// Spring strength is used if momentum is not applied, but the scroll view is still out of bounds.
	/// </summary>

	public float springStrenght = 10f;

	/// <summary>
	/// Current momentum, exposed just in case it's needed.
	/// </summary>

	Vector2 mMomentum = Vector2.zero;

	/// <summary>
	/// UI controller that switches cards by drag
	/// </summary>
	public CardSelector				cardSelector;

	Camera mCam;
	Transform mTrans;
	bool mPressed = false;
	Bounds mBounds;
	float mScroll = 0f;
	UIRoot mRoot;
	Transform rootForBoundsSaved;

	Vector2 mSpeed;
	Vector2 savedCameraPos;
	public Vector2 currentMomentum { get { return mMomentum; } set{ mMomentum = value; } }
	public Vector2 currentSpeed { get { return mSpeed; } }
///------------ Инициализация --------------
	void Awake () {
		// Without rootForBounds the component disables itself, and Press, Drag, Scroll and Update
		// then return at once.
		mCam = GetComponent<Camera>();
		mTrans = transform;
		if (rootForBounds == null){
			Debug.LogError(NGUITools.GetHierarchy(gameObject) + " needs the 'Root For Bounds' parameter to be set", this);
			enabled = false;
		}
	}

	void Start () { mRoot = NGUITools.FindInParents<UIRoot>(gameObject); }

	/// <summary>
	/// Returns how far the visible area sticks out of the content bounds, or zero when
	/// rootForBounds has no children.
	/// </summary>
	Vector3 CalculateConstrainOffset(){
		if (rootForBounds == null || rootForBounds.childCount == 0) return Vector3.zero;

		// The camera rect is normalized, so it is scaled to pixels first; xMin 0.5 on a 1280 wide
		// screen gives 640.
		Vector3 min = new Vector3(mCam.rect.xMin * Screen.width, mCam.rect.yMin * Screen.height, 0f);
		Vector3 max = new Vector3(mCam.rect.xMax * Screen.width, mCam.rect.yMax * Screen.height, 0f);
		min = mCam.ScreenToWorldPoint(min);
		max = mCam.ScreenToWorldPoint(max);

		// Ensure we got the updated bounds
		if ( rootForBoundsSaved != rootForBounds ) {
			rootForBoundsSaved = rootForBounds;
			if ( rootForBounds ) {
				mBounds = NGUIMath.CalculateAbsoluteWidgetBounds(rootForBounds);
			} else {
				mBounds = new Bounds(Vector3.zero, Vector3.zero);
			}
		}

		Vector2 fMin = new Vector2(mBounds.min.x, mBounds.min.y);
		Vector2 fMax = new Vector2(mBounds.max.x, mBounds.max.y);

		return NGUIMath.ConstrainRect(fMin, fMax, min, max);
	}

/// <summary>
/// Restrict the scroll view's contents to be within the scroll view's bounds.
/// </summary>
	public bool ConstrainToBounds (bool immediate) { return ConstrainToBounds(immediate, Vector2.zero, 0.0f); }
	public bool ConstrainToBoundsForce (bool immediate) {
		rootForBoundsSaved = null;
		return ConstrainToBounds( immediate, Vector2.zero, 0.0f );
	}

	/// <summary>
	/// Returns true when the view was out of bounds and was either moved or handed to a spring.
	/// </summary>
	public bool ConstrainToBounds(bool immediate, Vector3 speedStartLimit, float IncreaseSpeedTime){
		if (mTrans != null && rootForBounds != null) {
			Vector3 offset = CalculateConstrainOffset();
			if (offset.magnitude > 0f) {
				if (immediate) {
					mTrans.position -= offset;
				}
				else {
					MySpringPosition sp = MySpringPosition.Begin( gameObject, mTrans.position - offset, springStrenght );
					sp.ignoreTimeScale = true;
					sp.worldSpace = true;
					// TransformPoint minus position turns the local speedStartLimit into a
					// world-space vector without the camera's translation.
					sp.speedStartLimit = mTrans.TransformPoint( speedStartLimit ) - mTrans.position;
					sp.increaseSpeedTimeSecs = IncreaseSpeedTime;
					if ( speedStartLimit.magnitude > 0 ) {
						Debug.Log( Time.frameCount + ". speedStartLimit=" + speedStartLimit + " sl.x" + sp.speedStartLimit.x + " IncreaseSpeedTime=" + IncreaseSpeedTime );
					}
				}
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Turn off the spring physics
	/// </summary>

	public void Press (bool isPressed){
		if ( !enabled )
			return;

		if (rootForBounds != null) {
			mPressed = isPressed;

			// A press cancels momentum, wheel scroll and any running spring, so the camera follows
			// only the finger.
			if (isPressed) {
				mMomentum = Vector2.zero;
				mScroll = 0;

				// Disable the spring movement
				MySpringPosition mySp = GetComponent<MySpringPosition>();
				if (mySp != null) mySp.enabled = false;
			}
			else if ( dragEffect == UIDragObject.DragEffect.MomentumAndSpring ) {
				// With MomentumAndSpring, release springs the view back inside the bounds.
				ConstrainToBounds(false);
			}
		}

		if ( cardSelector != null ) {
			cardSelector.Press( isPressed );
		}
	}

	/// <summary>
	/// Adjust the scroll position immediately.
	/// </summary>
	public void Drag ( Vector2 delta ) {
		if ( !enabled )
			return;

		// Lets NGUI decide between click and drag by how far the touch has moved.
		UICamera.currentTouch.clickNotification = UICamera.ClickNotification.BasedOnDelta;

		// Converts screen pixels into UIRoot units.
		if (mRoot != null) delta *= mRoot.pixelSizeAdjustment;

		// Negated so the content follows the finger while the camera moves the other way.
		Vector2 offset = Vector2.Scale(delta, -scale);

		mTrans.localPosition += (Vector3)offset;

		// Adds 0.67 * 0.01 * momentumAmount of the offset; with 35, an offset of (10,0) from zero
		// momentum gives (2.345,0).
		mMomentum = Vector2.Lerp(mMomentum, mMomentum + offset * (0.01f * momentumAmount), 0.67f);

		// Other drag effects clamp at once on every drag and drop momentum when an edge is hit.
		if ( dragEffect != UIDragObject.DragEffect.MomentumAndSpring ) {
			// Optionally disable momentum
			if ( ConstrainToBounds(true) ) {
				mMomentum = Vector2.zero;
				mScroll = 0f;
			}
		}
	}

	/// <summary>
	/// Mouse scroll wheel input.
	/// </summary>
	public void Scroll ( float delta ) {
		if ( !enabled )
			return;
		
		if ( enabled && NGUITools.GetActive(gameObject) ) {
			// A change of direction discards the accumulated wheel scroll; Mathf.Sign(0) is 1.
			if (Mathf.Sign(mScroll) != Mathf.Sign(delta)) {
				mScroll = 0f;
			}
			// scrollWheelFactor defaults to 0, so the wheel does nothing until it is set.
			mScroll += delta * scrollWheelFactor;
		}
	}

	/// <summary>
	/// Calculate the offset based on the scroll input and momentum.
	/// </summary>
	void Update () {
		if ( !enabled )
			return;
		
		float delta = UpdateRealTimeDelta();
		
		// Per-frame speed smoothed as 70% of this frame's displacement plus 30% of the previous
		// value.
		mSpeed = ((Vector2)mTrans.localPosition - savedCameraPos)*0.7f + mSpeed*0.3f;
		savedCameraPos = mTrans.localPosition;

		// Disable the spring movement
		if (mPressed ) {
			MySpringPosition sp = GetComponent<MySpringPosition>();
			if ( sp != null ) {
				sp.enabled = false;
			}
			mScroll = 0f;
		}
		else
		{
			// Apply scroll wheel motion
			mMomentum += scale * (mScroll * 20f);
			mScroll = NGUIMath.SpringLerp(mScroll, 0f, 20f, delta);
			
			// Apply momentum
			if (mMomentum.magnitude > 0.01f) {
				mTrans.localPosition += (Vector3)NGUIMath.SpringDampen(ref mMomentum, 9f, delta);
				if ( !ConstrainToBounds( dragEffect == UIDragObject.DragEffect.None ) ) {
					MySpringPosition sp = GetComponent<MySpringPosition>();
					if ( sp != null ) {
						sp.enabled = false;
					}
				}
				// Skips the final dampening because SpringDampen above already reduced momentum
				// this frame.
				return;
			}
			
			mScroll = 0;
		}
		// Dampen the momentum
		NGUIMath.SpringDampen(ref mMomentum, 9f, delta);
	}
}
