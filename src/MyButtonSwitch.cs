using UnityEngine;

[ExecuteInEditMode]public class MyButtonSwitch : MonoBehaviour {

	public UISlicedSprite	buttonImage;
	public string			spriteNameOn;
	public string			spriteNameOff;
	public string 			playerPrefsKey;
	public bool				buttonOn;

	private bool			_buttonOn;

	/// <summary>
	/// Comparing against a private copy catches changes from OnClick, the inspector or other
	/// scripts alike; each change is saved and shown exactly once.
	/// </summary>
	void LateUpdate () {
		if ( _buttonOn != buttonOn ) {
			_buttonOn = buttonOn;
			if ( playerPrefsKey != string.Empty ) {
				PlayerPrefs.SetInt( playerPrefsKey, !_buttonOn ? 0 : 1 );
				PlayerPrefs.Save();
			}
			UpdateButton();
		}
	}

	void UpdateButton() {
		if ( buttonImage ) {
			buttonImage.spriteName = !_buttonOn ? spriteNameOff : spriteNameOn;
		}

	}

	void Awake () {
		buttonImage = GetComponentInChildren<UISlicedSprite>();
		if ( playerPrefsKey != string.Empty ) {
			// A key that was never stored reads as 1, so the switch starts on.
			buttonOn = PlayerPrefs.GetInt( playerPrefsKey, 1 ) > 0;
		}
		_buttonOn = buttonOn;
		UpdateButton();
	}

	void OnClick () {

		buttonOn = !buttonOn;

	}
}
