using UnityEngine;
using System.Collections.Generic;

public enum LanguageCode
{
	EN,
	RU
}

// The current language and its sheets: Resources/Languages/<code>/<sheet>.txt (key=value lines),
// and localized assets under Resources/Languages/Assets/<code>/.
public static class Language
{
	private const string PrefsKey = "Language";
	private const string DefaultSheet = "Strings";

	private static LanguageCode currentLanguage = LanguageCode.EN;
	private static bool isInitialized;
	// Sheets read so far, by "<code>/<sheet>"
	private static Dictionary<string, Dictionary<string, string>> sheets = new Dictionary<string, Dictionary<string, string>>();

	//------------------------------------------------
	// The saved choice, else Russian for a Russian system, else English
	public static void InitLanguages()
	{
		LanguageCode code;
		string saved = PlayerPrefs.GetString(PrefsKey, string.Empty);
		if (!System.Enum.TryParse<LanguageCode>(saved, out code) || !System.Enum.IsDefined(typeof(LanguageCode), code))
		{
			code = Application.systemLanguage == SystemLanguage.Russian ? LanguageCode.RU : LanguageCode.EN;
		}
		currentLanguage = code;
		isInitialized = true;
	}

	//------------------------------------------------
	public static LanguageCode CurrentLanguage()
	{
		if (!isInitialized)
		{
			InitLanguages();
		}
		return currentLanguage;
	}

	//------------------------------------------------
	// Saves the choice and tells every object ("ChangedLanguage" with the code)
	public static void SwitchLanguage(LanguageCode code)
	{
		currentLanguage = code;
		isInitialized = true;
		PlayerPrefs.SetString(PrefsKey, code.ToString());
		PlayerPrefs.Save();
		foreach (Object obj in Object.FindObjectsOfType(typeof(GameObject)))
		{
			GameObject go = obj as GameObject;
			if (go)
			{
				go.SendMessage("ChangedLanguage", code, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	//------------------------------------------------
	public static string Get(string key)
	{
		return Get(key, DefaultSheet);
	}

	//------------------------------------------------
	// A missing key (or sheet) gives ""
	public static string Get(string key, string sheet)
	{
		string value;
		if (key != null && GetSheet(sheet).TryGetValue(key, out value))
		{
			return value;
		}
		return string.Empty;
	}

	//------------------------------------------------
	public static Object GetAsset(string name)
	{
		return Resources.Load("Languages/Assets/" + CurrentLanguage() + "/" + name);
	}

	//------------------------------------------------
	private static Dictionary<string, string> GetSheet(string sheet)
	{
		string path = "Languages/" + CurrentLanguage() + "/" + sheet;
		Dictionary<string, string> dict;
		if (!sheets.TryGetValue(path, out dict))
		{
			TextAsset asset = Resources.Load(path) as TextAsset;
			if (!asset)
			{
				// not kept: the resources may still arrive (expansion file)
				return new Dictionary<string, string>();
			}
			dict = new DictionaryReader(asset).ReadDictionary();
			sheets[path] = dict;
		}
		return dict;
	}
}
