using UnityEngine;

// The app's Java plugin (class net.torvotor.VkApi): screen mode and the system's dialogs.
// On Android each call goes to the plugin; elsewhere it is only logged. A dialog's answer comes
// back as a message naming okMethod (with the typed text) or cancelMethod.
public static class VkApi
{
	private const string JavaClassName = "net.torvotor.VkApi";

	//------------------------------------------------
	public static void GoImmersiveMode(bool on)
	{
		CallStatic("GoImmersiveMode", on);
	}

	//------------------------------------------------
	public static void ShowMessage(string title, string text, bool cancelable)
	{
		CallStatic("ShowMessage", title, text, cancelable);
	}

	//------------------------------------------------
	public static void InputDialog(string title, string text, string hint, string okMethod, string cancelMethod)
	{
		CallStatic("InputDialog", title, text, hint, okMethod, cancelMethod);
	}

	//------------------------------------------------
	public static void ShowProgressDialog(string text)
	{
		CallStatic("ShowProgressDialog", text);
	}

	//------------------------------------------------
	public static void HideProgressDialog()
	{
		CallStatic("HideProgressDialog");
	}

	//------------------------------------------------
	private static void CallStatic(string method, params object[] args)
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			AndroidJavaClass plugin = new AndroidJavaClass(JavaClassName);
			plugin.CallStatic(method, args);
		}
		else
		{
			Debug.Log("VkApi." + method + "(" + string.Join(", ", args) + ")");
		}
	}
}
