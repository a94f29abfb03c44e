/*
 * Asks the Java plugin class whether the user is signed in, and signs them out. Each call builds a
 * fresh class handle on Android; on any other platform it only logs, and IsLoggedIn then answers
 * false.
 */
using UnityEngine;

// The social network's sign-in, kept by the app's Java plugin (class net.torvotor.VkApi).
public class MyVkontakte : MonoBehaviour
{
	private const string JavaClassName = "net.torvotor.VkApi";

	//------------------------------------------------
	public bool IsLoggedIn()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			AndroidJavaClass plugin = new AndroidJavaClass(JavaClassName);
			return plugin.CallStatic<bool>("IsLoggedIn");
		}
		Debug.Log("MyVkontakte.IsLoggedIn(): not on Android");
		return false;
	}

	//------------------------------------------------
	public void Logout()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			AndroidJavaClass plugin = new AndroidJavaClass(JavaClassName);
			plugin.CallStatic("Logout");
		}
		else
		{
			Debug.Log("MyVkontakte.Logout(): not on Android");
		}
	}
}
