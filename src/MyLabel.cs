using UnityEngine;

/// <summary>
/// Fades a UILabel in and out; after a fade-out the object is deactivated.
/// </summary>
public class MyLabel : MonoBehaviour {

	public float			lineWidthScreenPercent;
	public UILabel 			uiLabel;
	public float			showDelay = 0.8f;
	public float			hideDelay = 0.2f;
	public float			alfa = 1;

	bool mVisible = false;

	void Awake() {
		// The starting visibility is taken from the object's own active flag.
		mVisible = gameObject.activeSelf;
		if ( !uiLabel ) {
			uiLabel = GetComponent<UILabel>();
			if ( !uiLabel ) {
				throw new MissingComponentException( "Must be attached to UILabel component");
			}
		}
		ApplyScreenWidthPercent();
	}

	public string text {
		get{
			if ( uiLabel ) {
				return uiLabel.text;
			}
			return string.Empty;
		}
		set{
			if ( uiLabel ) {
				uiLabel.text = value;
			}
		}
	}

	public bool Visible {
		get { return mVisible; }
		set { ShowHide( value ); }
	}

	void ShowHide( bool doVisible ) {
		if ( doVisible != mVisible ) {
			mVisible = doVisible;
			if ( mVisible ) {
				// The object must be active before fading in; deactivation waits until the tween
				// finishes.
				gameObject.SetActive( true );
			}
			if ( !uiLabel ) {
				uiLabel = GetComponent<UILabel>();
				if ( !uiLabel ) {
					throw new MissingComponentException( "Must be attached to UILabel component");
				}
			}
			ApplyScreenWidthPercent();
			MyTweenAlpha ta = MyTweenAlpha.Begin( uiLabel.gameObject, mVisible ? showDelay : hideDelay, mVisible ? 0 : alfa, doVisible ? alfa : 0 );
			if ( mVisible ) {
				// Showing always starts the fade from fully transparent.
				ta.alpha = 0;
			}
			ta.onFinished = OnFinished;
		}
	}

	void ApplyScreenWidthPercent() { 
		// lineWidthScreenPercent is a fraction: 0.5 on a 1024 wide screen with adjustment 1 gives
		// 512. Values up to 0.01 leave lineWidth alone.
		if ( uiLabel && lineWidthScreenPercent > 0.01f ) { 
			float pixelSizeAdjustment = UIRoot.GetPixelSizeAdjustment( gameObject );
			uiLabel.lineWidth = (int)( Screen.width * pixelSizeAdjustment * lineWidthScreenPercent );
		}
	}

	void OnFinished( UITweener tween ) {
		// A label shown again before its fade-out ends stays active.
		if ( !mVisible ) {
			gameObject.SetActive( false );
		}
	}
	
	public void HideInstant() {
		mVisible = false;
		gameObject.SetActive( false );
	}
}
