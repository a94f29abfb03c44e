/*
 * On Android, when a bundled asset cannot be loaded, this sets up the Google Play expansion
 * downloader and shows a downloader window with a message in Russian or English; otherwise it
 * initializes languages and shows the normal UI. The two object arrays are switched in opposite
 * states to swap between those screens. Clicking download starts the fetch and a coroutine that
 * waits for the main expansion file, loads it once, then opens the main menu.
 */
using System.Collections;
using UnityEngine;

public class MyObbDownloader : MonoBehaviour {

	public GameObject[]		DownloaderWindowObjectsToEnable;
	public GameObject[]		DownloaderWindowObjectsToDisable;
	public UILabel			label;

	bool					downloadStarted = false;
	string					expPath = string.Empty;
	bool					DisableObbDownloader;

	void Awake () {
		log("MyObbDownloader.Start()");
		
		if ( label == null ) {
			Debug.LogError ("Установи метку для сообщений загрузчика!");
		}


		if ( Application.platform == RuntimePlatform.Android && !DisableObbDownloader && !IsResourcesAvailable()
		) {
			GooglePlayDownloader.Initialize( AppInfo.CurrentAppInfo.googleLVL );
			expPath = GooglePlayDownloader.GetExpansionFilePath();
			
			// A null expansion path means external storage cannot be reached, so nothing can be
			// downloaded.
			if (expPath == null) {
				if( Application.systemLanguage == SystemLanguage.Russian ) {
					ShowDownloaderWindow( true, "Карта памяти недоступна!" );
				}
				else {
					ShowDownloaderWindow( true, "External storage is not available!" );
				}
			} 
			else if ( IsObbAvaliable() ) {
				if( Application.systemLanguage == SystemLanguage.Russian ) {
					ShowDownloaderWindow( true, "Ошибка загрузки ресурсов. Пожалуйста, переустановите приложение." );
				}
				else {
					ShowDownloaderWindow( true, "Resources are not available or incorrect. Please, reinstall the application." );
				}
			}
			else {
				if( Application.systemLanguage == SystemLanguage.Russian ) {
					// IsObbAvaliable just returned false here, so this normally passes true and
					// shows the window.
					ShowDownloaderWindow( !IsObbAvaliable(), "Требуется загрузка дополнительных ресурсов с сервера" );
				}
				else {
					ShowDownloaderWindow( !IsObbAvaliable(), "Additional resources are required to download from server" );
				}
			}
		}
		else {
			Language.InitLanguages();
			ShowDownloaderWindow( false );
		}
	}
	
	bool IsResourcesAvailable () {
		// A successful load of this known asset is taken as proof that resources are available.
		UnityEngine.Object obj = Resources.Load( "Languages/Assets/EN/Flag" );
		Debug.Log( "IsResourcesAvailable() == " + obj );
		return obj != null;
	}	

	bool IsObbAvaliable () {
		string mainPath=string.Empty;
		if(expPath==null)
		{
			string s="External storage is not available!";
			if(label)
				label.text=s;
			Debug.LogError(s);
		}
		else
		{
			mainPath = GooglePlayDownloader.GetMainOBBPath(expPath);

		}		
		// A null path from GetMainOBBPath means the main file is absent; an empty path counts as
		// present.
		return mainPath!=null;
	}
	
	void ShowDownloaderWindow (bool show, string message) {
		if ( label ) {
			label.text = message;
		}
		ShowDownloaderWindow( show );
	}
	
	void ShowDownloaderWindow( bool show ) {
		foreach ( GameObject go in DownloaderWindowObjectsToEnable ) {
			go.SetActive( show );
		}
		foreach ( GameObject go in DownloaderWindowObjectsToDisable ) {
			go.SetActive( !show );
		}
	}

	void OnClickDownload () {
		log("OnClickDownload()");
		GooglePlayDownloader.FetchOBB();
		StartCoroutine( loadLevel() );
	}	

	void OnClickExit() {
		Application.Quit();
	}

	void log( string t ) {
		print( "DIS " + t );
	}

	protected IEnumerator loadLevel() {
		string mainPath;
		
		// Polls every half second with no timeout, so the coroutine waits as long as the file is
		// missing.
		do {
			yield return new WaitForSeconds( 0.5f );
			mainPath = GooglePlayDownloader.GetMainOBBPath( expPath );
			
			log("waiting mainPath " + mainPath );
		}while( mainPath == null );
		
		// Repeated clicks start more coroutines; this flag lets only the first one load the file.
		if (!downloadStarted)
		{
			downloadStarted = true;
			
			string uri = "file://" + mainPath;
			log("downloading " + uri);
			
			
			WWW www = WWW.LoadFromCacheOrDownload (uri, 0);
			
			yield return www;
			
			// On error the window stays open and no level is loaded.
			if (www.error != null)
			{
				log("wwww error " + www.error);
			}
			else
			{
				yield return new WaitForSeconds( 0.5f );
				
				log("Application.LoadLevel(0)");
				Application.LoadLevel(Levels.MainMenu);
			}
		}
	}
}
