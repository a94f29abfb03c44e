using UnityEngine;

public class ShowHideButtons : MonoBehaviour {

	public UIButton[] buttonList;
	public bool	show = true;
	public float showDelay = 0.25f;
	public float hideDelay = 0.1f;

	bool _shown;

	void Start () {
	
	}
	
	void Update () {
		// _shown starts false, so with show true the first Update activates every button and fades
		// it in.
		if ( show != _shown ) {
			_shown = show;
			for ( int i=0; i < buttonList.Length; i++ ) {
				// Buttons are deactivated at once, so the hide fade can be seen only on targets
				// outside the button's hierarchy.
				buttonList[i].gameObject.SetActive( show );
				GameObject t = buttonList[i].tweenTarget;
				if ( t ) {
					TweenAlpha.Begin( t, show ? showDelay : hideDelay, show ? 1 : 0 );
				}
			}
		}
	}
}
