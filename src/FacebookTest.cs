using UnityEngine;
using System.Collections;

/// <summary>
/// Facebook test screen. The btn handlers write to labelLog, and btnInit clears it first.
/// </summary>
public class FacebookTest : MonoBehaviour {

	public string FbAppId = "YOUR_FACEBOOK_APP_ID";

	public UILabel labelLog;
	public UILabel statusLog;

	protected string lastResponse = string.Empty;
	protected Texture2D lastResponseTexture = null;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Refreshed every frame, so statusLog shows init and login state without waiting for a
		// callback.
		statusLog.text="Initialized: "+FB.IsInitialized+"  IsLoggedIn:"+FB.IsLoggedIn+"  Id:"+FB.UserId;
	}

	void Log(string str)
	{
		Debug.Log (str);
		// Appends, so the log keeps growing until btnInit clears it.
		labelLog.text += str+"\n";
	}
	
	private void CallFBInit()
	{
		FB.Init (OnInitComplete, FbAppId, true,true,true,false,true, OnHideUnity);
	}

	private void OnInitComplete()
	{
		Log ("FB.Init completed: Is user logged in? "+FB.IsLoggedIn);
	}
	
	private void OnHideUnity(bool isGameShown)
	{
		Log ("Is game showing? "+isGameShown );
	}

	private void CallFBLogin()
	{
		// publish_actions is the permission that posting to me/photos requires.
		FB.Login ("publish_actions,public_profile", LoginCallback);
	}

	void LoginCallback(FBResult result)
	{
		// An error takes precedence. No error and no login means the user cancelled.
		if(result.Error != null)
			lastResponse = "Error Response:\n" + result.Error;
		else if (!FB.IsLoggedIn)
		{
			lastResponse = "Login cancelled by Player";
		}
		else
		{
			lastResponse = "Login was successful!";
		}
		Log ("LoginCallback:"+lastResponse);

		// Runs after every login outcome, errors included, and logs the granted permissions.
		FB.API("/me/permissions",HttpMethod.GET,delegate(FBResult response){ Log ("PERMISSIONS:" + response.Text);},null);
	}

	IEnumerator TakeScreenshot()
	{
		// ReadPixels must run after rendering finishes, or it captures an incomplete frame.
		yield return new WaitForEndOfFrame();
		
		var width = Screen.width;
		var height = Screen.height;
		var tex = new Texture2D(width, height, TextureFormat.RGB24, false);
		// Read screen contents into the texture
		tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
		tex.Apply();

		// Encode texture into PNG
		byte[] screenshot = tex.EncodeToPNG();
		
		var wwwForm = new WWWForm();
		wwwForm.AddBinaryData("image", screenshot, "InteractiveConsole.png");
		wwwForm.AddField("message", "herp derp.  I did a thing!  Did I do this right? http://www.google.com\n#torvotor");

		FB.API("me/photos", Facebook.HttpMethod.POST, Callback, wwwForm);
	}

	protected void Callback(FBResult result)
	{
		lastResponseTexture = null;
		// Checked in order: error, then text, then texture. The first match sets lastResponse.
		if (!string.IsNullOrEmpty(result.Error))
		{
			lastResponse = "Error Response:\n" + result.Error;
		}
		else if(!string.IsNullOrEmpty(result.Text))
		{
			lastResponse = "Success Response:\n" + result.Text;
		}
		else if (result.Texture != null)
		{
			lastResponseTexture = result.Texture;
			lastResponse = "Success Response: texture\n";
		}
		else
		{
			lastResponse = "Empty Response\n";
		}

		Log ("Callback:" + lastResponse);
	}


	void btnInit()
	{
		labelLog.text = string.Empty;
		CallFBInit ();
	}

	void btnLogin()
	{
		Log("btnLogin()");
		CallFBLogin ();
	}

	void btnLogout()
	{
		Log("btnLogout()");
		FB.Logout ();
	}

	void btnPublish()
	{
		Log("btnPublish()");

		StartCoroutine (SendPicture ());
	}

	IEnumerator SendPicture()
	{
		yield return new WaitForEndOfFrame ();

		Log ("Resources.Load(\"award.png\");");
		// The PNG must be stored as a TextAsset, such as award.png.bytes, so its raw bytes can be
		// posted unchanged.
		TextAsset bindata = Resources.Load ("award.png") as TextAsset;

		if (bindata) {

			Log ("WWWForm()");

			var wwwForm = new WWWForm();
			wwwForm.AddBinaryData("image", bindata.bytes , "award.png");
			wwwForm.AddField("message", "Вова Д., 2 Года награждается медалью Юного Гения за успешное освоение темы \"Фрукты\" развивающего приложения \"Учим овощи и фрукты\" с результатом тестирования 100%. А Ваш малыш так сможет? ;-) http://kidsapps.example/?app=vf");

			FB.API("me/photos", Facebook.HttpMethod.POST, Callback, wwwForm);

		} else {
			Debug.LogError("ERROR LOADING TEXTURE");
		}
	}

	/// <summary>
	/// Takes either an imported Texture2D or raw image bytes in a TextAsset. Returns false when the
	/// asset is missing or an exception is thrown.
	/// </summary>
	public bool LoadImageToUITexture(UITexture image, string resPathName)
	{
		Debug.Log ("LoadImageToUITexture("+resPathName+")");
		try {

			float t1=Time.realtimeSinceStartup;
			Object resObj = Resources.Load(resPathName);
			Texture2D tex = resObj as Texture2D;
			if (!tex) {
				TextAsset texData = resObj as TextAsset;
				if (texData) {
					// The 4x4 size is temporary; LoadImage resizes the texture to fit the decoded
					// image.
					tex = new Texture2D(4, 4, TextureFormat.ARGB32, false);
					tex.wrapMode=TextureWrapMode.Clamp;
					tex.anisoLevel = 1;
					tex.LoadImage(texData.bytes);
					Resources.UnloadAsset(texData);
				}
			}

			if (tex) {

				// Load plus decode time, in milliseconds.
				t1=(Time.realtimeSinceStartup-t1)*1000.0f;

				Debug.Log ("OK, loadTime="+t1+" ms");
				image.material=null;
				image.mainTexture=tex;
				image.MarkAsChanged();
				return true;
			}
			Debug.LogError ("ERROR LOADING: "+resPathName);
			return false;
		}
		catch(System.Exception ex) {
			Debug.LogError ("EXCEPTION: "+ex.Message);
			return false;
		}

	}
}
