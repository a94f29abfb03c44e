using UnityEngine;

/// <summary>
/// Carries a value in and a result back out.
/// </summary>
public class MessageArgs{
	public string 	passValue;
	public string	returnValue;
	public MessageArgs( string passValue ) {
		this.passValue = passValue;
	}
}
[RequireComponent(typeof(UIWidget))]
public class MyLocalizedUIWidget : MonoBehaviour {
	public  string key;
	
	private LanguageCode	mLanguage;

///--------- Инициализация --------------

	public void Awake(){
		Localize();
	}
	
	public void Localize () {
		if ( mLanguage == Language.CurrentLanguage() )
			return;
		
		mLanguage = Language.CurrentLanguage();
		UIWidget widget = GetComponent<UIWidget>();
		UILabel lbl = widget as UILabel;
		UISprite spr = widget as UISprite;
		// An empty key falls back to the widget's name as the key.
		string res = !string.IsNullOrEmpty(key) ? Language.Get(key) : Language.Get( widget.name ) ;
		
		if ( lbl != null ) {
			UIInput input = NGUITools.FindInParents<UIInput>(lbl.gameObject);

			// An input's own label gets the translation as default text, so typed text is not
			// overwritten.
			if ( input != null && input.label == lbl ) {
				input.defaultText = res;
			}
			else {
				lbl.text = res;
			}
			
		}
		else if ( spr != null ) {
			// For sprites the translated string is a sprite name.
			spr.spriteName = res;
			spr.MakePixelPerfect();
		}
	}
	private void ChangedLanguage( LanguageCode lang ) {
		Localize();
	}
	/// <summary>
	/// Checking again on enable picks up language changes made while disabled.
	/// </summary>
	void OnEnable() {
		Localize();
	}
}
