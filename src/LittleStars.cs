/*
 * Shows a card set's saved rating as filled or empty child UITexture stars, reading the
 * PlayerPrefs key that the exam writes. Awake takes the id from mainMenuItem when one is set and
 * draws once. Setting updateNow redraws on the next Update, and DisplayStars(string) only stores
 * the id. With no saved rating the stars are hidden, unless showZeroStars shows them all empty.
 */
using System;
using UnityEngine;

[ExecuteInEditMode]
public class LittleStars : MonoBehaviour
{
	public Texture2D imageStarEmpty;
	public Texture2D imageStarFilled;
	public MainMenuItem mainMenuItem;
	public string cardSetId;

	public bool showZeroStars = false;

	public float starHeight = 55;
	public float starY = -100;
	public float starDeltaX = 65;

	public int starCount;
	//internal
	private UITexture[] stars;
	public bool updateNow = false;

	private void Awake()
	{
		stars = GetComponentsInChildren<UITexture>();
		if (mainMenuItem)
		{
			cardSetId = mainMenuItem.cardSetId;
		}
		DisplayStars();
	}

	public void DisplayStars(string cardSetId)
	{
		this.cardSetId = cardSetId;
	}

	public void DisplayStars()
	{
		if (cardSetId != String.Empty)
		{
			starCount = PlayerPrefs.GetInt("stars:" + cardSetId + "-" + Language.CurrentLanguage(), -1);
		}
		else
			starCount = -1;
		if (showZeroStars && starCount < 0)
			starCount = 0;

		for (int i = 0; i < stars.Length; i++)
		{
			Transform tr = stars[i].transform;
			// The offset i - 1 centres the second star, giving x values of -65, 0 and 65.
			tr.localPosition = new Vector3(starDeltaX * (i - 1), starY, 0);

			stars[i].material = null;

			if (starCount < 0)
			{
				stars[i].enabled = false;
				stars[i].mainTexture = null;
			}
			else
			{
				stars[i].enabled = true;
				Texture2D image = i < starCount ? imageStarFilled : imageStarEmpty;
				stars[i].mainTexture = image;
				// Keeps the image's aspect ratio; a 100x50 image gets ratio 1.1 and becomes 110
				// wide at a height of 55.
				float ratio = starHeight / image.height;
				tr.localScale = new Vector3(image.width * ratio, starHeight, 1.0f);
			}
			stars[i].MarkAsChanged();
		}
	}
	
	//refresh stars from prefs
	private void Update()
	{
		if (updateNow)
		{
			updateNow = false;
			DisplayStars();
		}
	}
}
