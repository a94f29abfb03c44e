using UnityEngine;

public class MyLocalizedUITexture:MonoBehaviour {
	public string	resourceName;

	private UITexture	uit;
	
	private LanguageCode	mLanguage;

///--------- Инициализация --------------

	public void Awake(){
		uit = transform.GetComponent<UITexture>();
		if ( uit == false){
			throw new MissingComponentException( "Must be attached to UITexture!" );
		}
		// An empty resourceName falls back to the object's name.
		if ( resourceName == string.Empty ) {
			resourceName = uit.name;
		}
	
		Localize();
	}

	public void Localize () {
		if ( !uit )
			return;
	
		// The texture is reloaded only when the language differs from the last one loaded.
		if ( mLanguage == Language.CurrentLanguage() )
			return;

		mLanguage = Language.CurrentLanguage();
		Texture2D tx = (Texture2D)Language.GetAsset( resourceName );
		// With no asset for the language the current texture stays. The material is cleared so
		// mainTexture is used.
		if ( tx ) {
			uit.material = null;
			uit.mainTexture = tx;
			uit.MarkAsChanged();
		}
	}
	private void ChangedLanguage( LanguageCode lang ) {
		Localize();
	}
}
