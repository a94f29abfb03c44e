/*
 * Holds a static table of descriptors for a family of related apps and exposes the one currently
 * running. CheckAppInfo builds the whole table lazily on first use, links each free app to its
 * full-version counterpart, and picks LearnAnimalsEx as the current app. The static accessors
 * route through that check and then read the current descriptor. Instance members derive store
 * URIs, a URL scheme and a localization key from the bundle id. The install checks and app
 * launches reach the Android package manager through Unity's Java bridge.
 */
using UnityEngine;
using System;

public class AppInfo
{
	/// <summary>
	/// Hard-coded to match the Android-only store URIs and package-manager calls further down.
	/// </summary>
	public static string Platform
	{
		get
		{
			return "Android";
		}
	}
	
	/// <summary>
	/// Each member's integer value indexes appInfoArray, which is sized from the number of names
	/// here. Adding a member grows the array automatically, but CheckAppInfo and the isFullVersion
	/// switch have to be updated by hand.
	/// </summary>
	public enum ID
	{
		LearnAnimalsFree,
		LearnAnimalsEx,
		Nature,
		VegeFruits,
		HumanWorld,
		Transport,
		LearnAnimalsExBetaTest
	}
	
	public ID id;
    public string bundleId;

	public string appleId;
	
	public string googleLVL;

    public string wp8AppId;

    /// <summary>
    /// CheckAppInfo appends a per-app query string to this default.
    /// </summary>
    public string websiteLink = "http://torvotor.net";
	
	public const string appVersion = "3.3";

	public struct SocialNetworkInfo
	{
		public SocialNetworkInfo(string ApplicationId)
		{
			this.ApplicationId 			= ApplicationId;
		}
		
		public string ApplicationId;
	}
	
    /// <summary>
    /// The paid counterpart of a free app, or null when the app is itself the full version.
    /// appPurchaseURL, isAppInstalled and StartAppIfInstalled fall back to it.
    /// </summary>
    public AppInfo fullVersionAppInfo;
    /// <summary>
    /// Unlike the two-argument constructor, this one registers itself in appInfoArray. Entries
    /// built with the short form only land there when CheckAppInfo stores them explicitly.
    /// </summary>
    public AppInfo(ID id, string bundleId, string appleId, string wp8AppId, AppInfo fullVersionAppInfo, SocialNetworkInfo vkontakteInfo)
    {
        this.id                     = id;
        this.bundleId               = bundleId;
        this.appleId                = appleId;


        this.wp8AppId               = wp8AppId;
        this.fullVersionAppInfo     = fullVersionAppInfo;

        vkInfo 						= vkontakteInfo;
		
		appInfoArray[(int)id] = this;
    }

    public AppInfo(ID id, string bundleId)
    {
        this.id                     = id;
        this.bundleId               = bundleId;
    }
    
    public SocialNetworkInfo vkInfo;
    public SocialNetworkInfo facebookInfo;
	
	/// <summary>
	/// One slot per ID, filled by CheckAppInfo. A slot stays null until its entry is stored.
	/// </summary>
	private static AppInfo[] appInfoArray = new AppInfo[Enum.GetNames(typeof(ID)).Length];
    public static AppInfo CurrentAppInfo
	{
		get
		{
			CheckAppInfo();
			return currentAppInfo;
		}
	}
	
	public static AppInfo Get(ID id)
	{
		CheckAppInfo();
		return _get(id);
	}
	
	/// <summary>
	/// Reads the array without calling CheckAppInfo. CheckAppInfo relies on this mid-build, because
	/// currentAppInfo is still null then and Get would start the build over again recursively.
	/// </summary>
	private static AppInfo _get(ID id)
	{
		return appInfoArray[(int)id];
	}
    
	public static bool IsFullVersion
	{
		get
		{
			CheckAppInfo();
			return currentAppInfo.isFullVersion;
		}
	}
	
	/// <summary>
	/// Only these four IDs count as full versions. LearnAnimalsFree, VegeFruits and Transport
	/// return false.
	/// </summary>
	public bool isFullVersion
	{
		get
		{
			switch (id)
			{
				case ID.LearnAnimalsEx:
				case ID.Nature:
				case ID.HumanWorld:
				case ID.LearnAnimalsExBetaTest:
					return true;
				default:
					return false;
			}
		}
	}
	
	public static ID Id
	{
		get
		{
			CheckAppInfo();
			return currentAppInfo.id;
		}
	}
	
	public static string BundleId
	{
		get
		{
			CheckAppInfo();
			return currentAppInfo.bundleId;
		}
	}
	
	public static string AppNameExt
	{
		get
		{
			CheckAppInfo();
			return currentAppInfo.appNameExt;
		}
	}
	
	/// <summary>
	/// The last dot-separated part of the bundle id with spaces and dots trimmed, so "a.b.Nature"
	/// gives ".Nature" and then "Nature". LearnAnimalsEx is overridden because its suffix alone
	/// would read "LearnAnimalsEx".
	/// </summary>
	public string appNameExt
	{
		get
		{
			CheckAppInfo();
			string str = System.IO.Path.GetExtension( bundleId );
			if (id == ID.LearnAnimalsEx)
			{
				str = "LearnAnimals-Full";
			}
			return str.Trim(new char[]{' ', '.'});
		}
	}
	
	/// <summary>
	/// A fixed prefix joined to appNameExt, e.g. "Nature" gives the prefix followed by "Nature".
	/// </summary>
	public string appUrlScheme
	{
		get
		{
			CheckAppInfo();
			string appExt = appNameExt;
			return "torvotor-" + appExt.Trim(new char[]{' ', '.'});
		}
	}

	/// <summary>
	/// The localization key takes the form "APPNAME:Nature" for the Nature app.
	/// </summary>
	public string getLocalizedAppName
    {
        get {

            return Language.Get ("APPNAME:" + appNameExt);
        }
    }

    public static string AppPurchaseURL
    {
		get
        {
			CheckAppInfo();
			return currentAppInfo.appPurchaseURL;
		}
	}
	
	public string appDownloadURL
	{
		get
        {
			return "market://details?id=" + bundleId;
		}
	}
	
	/// <summary>
	/// A free app's purchase link points at its full version's store page. Apps without a full
	/// version point at their own page.
	/// </summary>
	public string appPurchaseURL
	{
		get
        {
            if (fullVersionAppInfo != null)
            {
                    return "market://details?id=" + fullVersionAppInfo.bundleId;
            }
            else
            {
                    return "market://details?id=" + bundleId;
            }
        }
	}
	
	public static string AppRateURL
	{
		get
        {
			CheckAppInfo();
			return currentAppInfo.appRateURL;
		}
	}
	
	/// <summary>
	/// A web store page, unlike the market: URIs above that open the store app directly.
	/// </summary>
	public string appRateURL
	{
		get
        {
			return "http://play.google.com/store/apps/details?id=" + bundleId;
		}
	}
	
	/// <summary>
	/// Gets the current Unity activity, asks its PackageManager for a launch intent, and treats a
	/// null intent as not installed. Any exception from the Java bridge, including on platforms
	/// without it, also yields false.
	/// </summary>
	public static bool IsAppInstalled(AppInfo app)
	{
            try
            {
                var unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                var jo = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
                var packageManager = jo.Call<AndroidJavaObject>("getPackageManager");
			
                var launchIntent = packageManager.Call<AndroidJavaObject>("getLaunchIntentForPackage", app.bundleId);
                if (launchIntent == null)
                {
                    Debug.LogWarning("App NOT Installed ->" + app.bundleId);
                    return false;
                }
                
                Debug.LogWarning("App Installed! ->" + app.bundleId);
                return true;
            }
            catch(Exception e)
            {
                Debug.LogWarning("App NOT Installed ->" + app.bundleId + "  Error: " + e.Message);
                return false;
            }
	}
	
    private float lastAppCheckTime = -9999f;
    private bool appInstalled = false;
    /// <summary>
    /// Cached, and refreshed only when Utils.IsTimeoutReached reports 30 has passed. The negative
    /// start time lets the first read query at once. If this app is missing, a linked full version
    /// counts as installed.
    /// </summary>
    public bool isAppInstalled
    {
        get
        {
            if (Utils.IsTimeoutReached(ref lastAppCheckTime, 30))
            {
                try
                {
                    appInstalled = AppInfo.IsAppInstalled(this);
                    if (appInstalled == false && fullVersionAppInfo != null)
                    {
                        appInstalled = AppInfo.IsAppInstalled(fullVersionAppInfo);
                    }
                }
                catch (Exception e)
                {
                    Debug.LogError("Error: " + e.Message);
                    appInstalled = false;
                }
            }

            return appInstalled;
        }
    }

	/// <summary>
	/// Launches the package through the activity's startActivity. Any exception from the Java
	/// bridge is logged and returns false.
	/// </summary>
	public static bool StartAppIfInstalled(AppInfo app)
	{
        Debug.Log("StartAppIfInstalled( " + app.bundleId + " )");

        try
        {
            var unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            var jo = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            var packageManager = jo.Call<AndroidJavaObject>("getPackageManager");

            var launchIntent = packageManager.Call<AndroidJavaObject>("getLaunchIntentForPackage", app.bundleId);

            Debug.Log("App Installed, starting!");

            jo.Call ("startActivity", launchIntent);
            Debug.Log("OK!");

            return true;
        }
        catch(Exception e)
        {
            Debug.Log("App NOT Installed ->" + app.bundleId + "  Error: " + e.Message);
            return false;
        }
	}
	
	/// <summary>
	/// Tries this app first, then its full version. Returns false when neither is installed.
	/// </summary>
	public bool StartAppIfInstalled()
	{
        if (AppInfo.IsAppInstalled(this) == true)
        {
            return AppInfo.StartAppIfInstalled(this);
        }
        else if (fullVersionAppInfo != null && AppInfo.IsAppInstalled(fullVersionAppInfo) == true)
        {
			return AppInfo.StartAppIfInstalled(fullVersionAppInfo);
		}
		return false;
	}
	
    private static AppInfo currentAppInfo = null;
	/// <summary>
	/// Entries are built in an order where each free app follows the full version it links to.
	/// LearnAnimalsEx precedes LearnAnimalsFree, Nature precedes VegeFruits, and HumanWorld
	/// precedes Transport, so each _get lookup finds a filled slot.
	/// </summary>
	public static void CheckAppInfo()
	{
		if (currentAppInfo == null)
		{
			AppInfo app = new AppInfo(
				ID.LearnAnimalsEx,
				"net.torvotor.LearnAnimalsEx");
			app.appleId 			= "YOUR_APPLE_ID_LEARN_ANIMALS_EX";
			app.wp8AppId 			= "YOUR_WP8_APP_ID_LEARN_ANIMALS_EX";
			app.fullVersionAppInfo 	= null;

			app.websiteLink	+= "/?app=a";
			
			app.vkInfo 			= new SocialNetworkInfo("YOUR_VK_APP_ID_LEARN_ANIMALS_EX");
			app.facebookInfo 	= new SocialNetworkInfo("YOUR_FACEBOOK_APP_ID_LEARN_ANIMALS_EX");
			
			app.googleLVL 		= "YOUR_GOOGLE_PLAY_LICENSE_KEY_LEARN_ANIMALS_EX";
			
			appInfoArray[(int)app.id] = app;

			app = new AppInfo(
			    ID.LearnAnimalsExBetaTest,
			    "net.torvotor.LearnAnimalsExBetaTest");
			app.appleId 			= "?????";
			app.wp8AppId 			= "?????";
			app.fullVersionAppInfo 	= null;
			
			app.websiteLink	+= "/?app=a";
			
			app.vkInfo 			= new SocialNetworkInfo("YOUR_VK_APP_ID_LEARN_ANIMALS_EX_BETA");
			app.facebookInfo 	= new SocialNetworkInfo("YOUR_FACEBOOK_APP_ID_LEARN_ANIMALS_EX");
			
			app.googleLVL 		= "YOUR_GOOGLE_PLAY_LICENSE_KEY_LEARN_ANIMALS_EX_BETA";
			
			appInfoArray[(int)app.id] = app;
			
			app = new AppInfo(
				ID.LearnAnimalsFree,
				"net.torvotor.LearnAnimals");
			app.appleId 			= "YOUR_APPLE_ID_LEARN_ANIMALS";
			app.wp8AppId 			= "YOUR_WP8_APP_ID_LEARN_ANIMALS";
			// Reads the LearnAnimalsEx entry stored above. Moving this block earlier would link it
			// to null.
			app.fullVersionAppInfo 	= _get(ID.LearnAnimalsEx);
			
			app.websiteLink	+= "/?app=a";
			
			app.vkInfo 			= new SocialNetworkInfo("YOUR_VK_APP_ID_LEARN_ANIMALS");
			app.facebookInfo 	= new SocialNetworkInfo("YOUR_FACEBOOK_APP_ID_LEARN_ANIMALS");
			
			app.googleLVL 		= "YOUR_GOOGLE_PLAY_LICENSE_KEY_LEARN_ANIMALS";
			
			appInfoArray[(int)app.id] = app;
			
			app = new AppInfo(
                ID.Nature,
                "net.torvotor.Nature");
			app.appleId 			= "YOUR_APPLE_ID_NATURE";
			app.wp8AppId 			= "YOUR_WP8_APP_ID_NATURE";
			app.fullVersionAppInfo 	= null;

			app.websiteLink	+= "/?app=nature";
			
			app.vkInfo 			= new SocialNetworkInfo("YOUR_VK_APP_ID_NATURE");
			app.facebookInfo 	= new SocialNetworkInfo("YOUR_FACEBOOK_APP_ID_NATURE");
			
			app.googleLVL 		= "YOUR_GOOGLE_PLAY_LICENSE_KEY_NATURE";
			
			appInfoArray[(int)app.id] = app;
			
			app = new AppInfo(
                ID.VegeFruits,
                "net.torvotor.VegeFruits");
			app.appleId 			= "YOUR_APPLE_ID_VEGE_FRUITS";
			app.wp8AppId 			= "YOUR_WP8_APP_ID_VEGE_FRUITS";
			app.fullVersionAppInfo 	= _get(ID.Nature);

			app.websiteLink	+= "/?app=vf";
			
			app.vkInfo 			= new SocialNetworkInfo("YOUR_VK_APP_ID_VEGE_FRUITS");
			app.facebookInfo 	= new SocialNetworkInfo("YOUR_FACEBOOK_APP_ID_VEGE_FRUITS");
			
			app.googleLVL 		= "YOUR_GOOGLE_PLAY_LICENSE_KEY_VEGE_FRUITS";
			
			appInfoArray[(int)app.id] = app;

			app = new AppInfo(
                ID.HumanWorld,
                "net.torvotor.HumanWorld");
			app.appleId 			= "YOUR_APPLE_ID_HUMAN_WORLD";
			app.wp8AppId 			= "YOUR_WP8_APP_ID_HUMAN_WORLD";
			app.fullVersionAppInfo 	= null;

			app.websiteLink	+= "/?app=hw";
			
			app.vkInfo 			= new SocialNetworkInfo("YOUR_VK_APP_ID_HUMAN_WORLD");
			app.facebookInfo 	= new SocialNetworkInfo("YOUR_FACEBOOK_APP_ID_HUMAN_WORLD");
			
			app.googleLVL 		= "YOUR_GOOGLE_PLAY_LICENSE_KEY_HUMAN_WORLD";
			
			appInfoArray[(int)app.id] = app;

			app = new AppInfo(
				ID.Transport,
				"net.torvotor.Transport");
			app.appleId 			= "YOUR_APPLE_ID_TRANSPORT";
			app.wp8AppId 			= "YOUR_WP8_APP_ID_TRANSPORT";
			app.fullVersionAppInfo 	= _get(ID.HumanWorld);

			app.websiteLink	+= "/?app=cars";
			
			app.vkInfo 			= new SocialNetworkInfo("YOUR_VK_APP_ID_TRANSPORT");
			app.facebookInfo 	= new SocialNetworkInfo("YOUR_FACEBOOK_APP_ID_TRANSPORT");
			
			app.googleLVL 		= "YOUR_GOOGLE_PLAY_LICENSE_KEY_TRANSPORT";
			
			appInfoArray[(int)app.id] = app;

			// Assigned last, so the null check above stays true during the build and later calls
			// skip it.
			currentAppInfo = _get(ID.LearnAnimalsEx);
		}
	}
}
