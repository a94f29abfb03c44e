using UnityEngine;
using System.Collections;

/// <summary>
/// Award sharing. A button click opens the kid-name dialog, logs in if needed, then opens the feed
/// dialog. A confirmed post blocks any repeat.
/// </summary>
public class MyFacebook : MonoBehaviour {

    public const string AWARD_RES_NAME = "award.png";

	public string pngBytesResourcePath;
    public string albumName;
    public string testResult;

	private CardSetInfo currentCardSetInfo;

    private bool _isAwardPublished = false;
    public bool isAwardPublished { get { return _isAwardPublished; } }

    private string awardText;

	protected string lastResponse = string.Empty;
	protected Texture2D lastResponseTexture = null;

	private string ShareUrl = "http://www.facebook.com/dialog/feed";

	// Use this for initialization
    void Start()
    {
		// The card set comes in through Params and names both the album and the award image path.
		string cardSetName = Params.Get<string>("CardSet");
		currentCardSetInfo = new CardSetInfo (cardSetName);

		albumName = currentCardSetInfo.name;
		pngBytesResourcePath = currentCardSetInfo.resourcePath + "/Images/" + AWARD_RES_NAME;

        // Skipped when Facebook was already initialized, for example by an earlier scene.
        if (!FB.IsInitialized)
        {
            FB.Init(delegate() {
                Debug.Log("FB.Init completed: Is user logged in? " + FB.IsLoggedIn);
            }, AppInfo.CurrentAppInfo.facebookInfo.ApplicationId, true, true, true, false, true, OnHideUnity);
        }
    }

    private void OnHideUnity(bool isGameShown)
    {
        Debug.Log("Is game showing? " + isGameShown);
    }

    public void OnFacebookBtnClick()
    {
        Debug.Log("OnFacebookBtnClick()");
        // Only a successful feed post sets this flag, so a cancelled or failed post can be
        // retried.
        if (_isAwardPublished)
        {
            VkApi.ShowMessage(string.Empty, Language.Get("AWARD_ALREADY_PUBLISHED"), true);
        }
        else
        {
            // The last kid name is kept per language under the key kidname-<language>.
            string lastKidname = PlayerPrefs.GetString("kidname-" + Language.CurrentLanguage(), string.Empty);

            // The dialog replies by method name, so onFbInputDialogOK and onFbInputDialogCancel
            // must keep these names.
            VkApi.InputDialog(Language.Get("ENTER_KIDNAME"), lastKidname, Language.Get("KIDNAME_EXAMPLE"), "onFbInputDialogOK", "onFbInputDialogCancel");
        }
    }

    /// <summary>
    /// Must arrive before the name dialog is confirmed, or the award text uses an older or null
    /// result.
    /// </summary>
    public void OnTestResult(string testResult)
    {
        this.testResult = testResult;
    }

	void onFbInputDialogOK(string kidname) {
		Debug.Log ("onFbInputDialogOK: "+kidname);

		// Stored trimmed; the award text below uses kidname as it was received.
		PlayerPrefs.SetString ("kidname-" + Language.CurrentLanguage(), kidname.Trim ());

        // AWARDING_TEXT slots: {0} album, {1} app name, {2} test result, {3} kid name.
        awardText = string.Format(Language.Get("AWARDING_TEXT"), albumName, AppInfo.CurrentAppInfo.getLocalizedAppName, testResult, kidname);

        if (!IsLoggedIn())
        {
            // No extra permissions are requested. The feed dialog opens only after a successful
            // login.
            FB.Login (string.Empty, delegate(FBResult result) {

			    if (result.Error != null) {
				    lastResponse = "Error Response:\n" + result.Error;
				    VkApi.ShowMessage ("Error", lastResponse, true);
			    } else if (!FB.IsLoggedIn) {
				    lastResponse = "Login cancelled by Player";
				    VkApi.ShowMessage ("Error", lastResponse, true);
			    } else {
				    lastResponse = "Login was successful!";
				    FbFeedAward ();
			    }
			    Debug.Log ("FB.Login() Callback:" + lastResponse);
		    });
        }
        else
        {
            FbFeedAward();
        }

	}
	
	void FbFeedAward() {

		// Hundredths of a second keep separate shares apart; 12.34 s gives fb=1234.
		string link = AppInfo.CurrentAppInfo.websiteLink + "&fb="+(int)(Time.realtimeSinceStartup*100);
		
		// Spaces in the resource path become hyphens in the picture name, so "Fruit Set" becomes
		// Fruit-Set.png.
		string pictureLink = "http://kidsapps.example/awards/fb/"+currentCardSetInfo.resourcePath.Replace(" ", "-")+".png";
		Debug.Log ("FbFeedAward() awardLink == "+pictureLink);

		string name = Language.Get("AWARD_HEADER");


		SendFacebookLink (link, pictureLink, name, "http://kidsapps.example", awardText);
	}

	// Update is called once per frame
	void Update () {
	}

    public bool IsLoggedIn()
    {
        return FB.IsLoggedIn;
    }

    public void Logout()
    {
        if (FB.IsLoggedIn) FB.Logout();
    }
	
	IEnumerator PublishAward()
	{
		yield return new WaitForEndOfFrame ();

        VkApi.ShowProgressDialog(Language.Get("AWARD_PROGRESS_TEXT"));

		Debug.Log ("Resources.Load(pngBytesResourcePath);");
		// Like award.png, the image must be stored as a TextAsset of raw PNG bytes.
		TextAsset bindata = Resources.Load (pngBytesResourcePath) as TextAsset;
		
		if (bindata) {
			
			Debug.Log ("WWWForm()");
			
			var wwwForm = new WWWForm();
			wwwForm.AddBinaryData("image", bindata.bytes , AWARD_RES_NAME);
			wwwForm.AddField("message", awardText);
            FB.API("me/photos", Facebook.HttpMethod.POST, delegate(FBResult result) {

                // Hidden before any outcome message on every reply branch.
                VkApi.HideProgressDialog();

                lastResponseTexture = null;
		        if (!string.IsNullOrEmpty(result.Error))
		        {
			        lastResponse = "Error Response:\n" + result.Error;
                    VkApi.ShowMessage("Error", lastResponse, true);
		        }
		        else if(!string.IsNullOrEmpty(result.Text))
		        {
			        lastResponse = "Success Response:\n" + result.Text;
                    VkApi.ShowMessage(Language.Get("AWARD_PUBLISHED_HEADER"), Language.Get("AWARD_PUBLISHED_TEXT"), true);
		        }
		        else if (result.Texture != null)
		        {
			        lastResponseTexture = result.Texture;
			        lastResponse = "Success Response: texture\n";

                    VkApi.ShowMessage(Language.Get("AWARD_PUBLISHED_HEADER"), Language.Get("AWARD_PUBLISHED_TEXT"), true);
		        }
                else
                {
                    lastResponse = "Empty Response\n";
                    VkApi.ShowMessage("Error", lastResponse, true);
                }

            }, wwwForm);

			
		} else {
            Debug.LogError("ERROR LOADING TEXTURE");
            VkApi.ShowMessage("Error", "ERROR LOADING TEXTURE", true);
		}
	}

    /// <summary>
    /// Opens the web feed dialog in a browser. Each value is URL-escaped, so it may contain spaces
    /// or '&amp;'.
    /// </summary>
    public void SendFacebookLinkGeneric(string link, string pictureLink, string name, string caption, string description, string redirectUri)
    {
        Application.OpenURL (ShareUrl+
			 "?app_id="+AppInfo.CurrentAppInfo.facebookInfo.ApplicationId+ 
			 "&link=" + WWW.EscapeURL (link) + 
			 "&picture=" + WWW.EscapeURL (pictureLink) + 
			 "&name=" + WWW.EscapeURL (name) + 
			 "&caption=" + WWW.EscapeURL (caption) + 
			 "&description=" + WWW.EscapeURL (description) + 
			 "&redirect_uri=" + WWW.EscapeURL(redirectUri));
    }

	void LogCallback(FBResult response)
	{
		Debug.Log (response.Text);
	}

	public void SendFacebookLink(string link, string pictureLink, string name, string caption, string description) {

		Debug.Log ("SendFacebookLink()");

		FB.Feed (string.Empty, link, name, caption, description, pictureLink, string.Empty, string.Empty, string.Empty, string.Empty , null, delegate(FBResult result) {

			lastResponseTexture = null;
			if (!string.IsNullOrEmpty(result.Error))
			{
				lastResponse = "Error Response:\n" + result.Error;
				VkApi.ShowMessage("Error", lastResponse, true);
			}
			else if(!string.IsNullOrEmpty(result.Text))
			{
                // A cancelled key means the user closed the dialog. This is neither an error nor a
                // publish.
                Hashtable parsedResult = JSON.ParseJSON(result.Text);

                if (parsedResult.ContainsKey("cancelled"))
                {
                    lastResponse = "Cancel Response:\n" + result.Text;
                }
                else
                {
                    // Any other non-empty reply counts as published.
                    _isAwardPublished = true;
                    lastResponse = "Success Response: " + result.Text;
                    VkApi.ShowMessage(Language.Get("AWARD_PUBLISHED_HEADER"), Language.Get("AWARD_PUBLISHED_TEXT"), true);
                }

			}
            else
            {
                lastResponse = "Empty Response\n";
                VkApi.ShowMessage("Error", lastResponse, true);
            }

            Debug.Log("SendFacebookLink() lastResponse == " + lastResponse);
		});
	}
}
