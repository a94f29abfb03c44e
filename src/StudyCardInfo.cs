using UnityEngine;

// One card (or album) of a card set: its resource name and how its picture is shown.
[System.Serializable]
public class StudyCardInfo
{
	public string resName;
	public string examCategory = string.Empty;	//cards of one category are not asked against each other
	public CopyrightInfo imageCopyright;
	public Vector3 imageCenter;	//x, y: centre of interest in percent of half the image (-100..100); z: max aspect shown (0 - no limit)
	public Vector3 scaleFactor = Vector3.one;

	// title: the card's title as the set was written (its shown name comes from the Cards sheet)
	public StudyCardInfo(string title, string resName)
	{
		this.resName = resName;
		imageCopyright = new CopyrightInfo(string.Empty, string.Empty);
	}

	//------------------------------------------------
	// The name of the card in the current language
	public string name
	{
		get
		{
			return Language.Get(resName, "Cards");
		}
	}

	//------------------------------------------------
	// The current language's Cards sheet names the card
	public bool IsCardAvailableForCurrentLanguage
	{
		get
		{
			return !string.IsNullOrEmpty(name);
		}
	}
}
