/*
 * Makes its sprite fully opaque only when languageCode is the current language, and switches to
 * that language on click; ChangedLanguage checks again. It must sit on a UISprite, otherwise
 * ShowHideSprite throws.
 */
using UnityEngine;

[RequireComponent(typeof(UIWidget))]
public class LanguageSelectorSprite : MonoBehaviour
{
	public LanguageCode languageCode;
	public AudioClip clickSound;	

	public void Awake()
	{
		ShowHideSprite();
	}

	public void ShowHideSprite()
	{
		UIWidget w = GetComponent<UIWidget>();
		UISprite sprite = w as UISprite;
		if (!sprite)
		{
			throw new MissingReferenceException("LanguageSelectorSprite must be attached to UISprite!");
		}
		sprite.alpha = languageCode == Language.CurrentLanguage() ? 1.0f : 0.0f;
	}

	private void OnClick()
	{
		Language.SwitchLanguage(languageCode);
		if (clickSound)
		{
			Utils.PlaySound(clickSound);
		}
	}

	private void ChangedLanguage(LanguageCode lang)
	{
		ShowHideSprite();
	}
}
