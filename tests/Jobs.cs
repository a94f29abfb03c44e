// One test per job of the game, played through the host as the game runs it.
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// Drives the game through command scripts passed to Run (level, wait, press, drag, release, click,
/// key, set, send, screen), then checks scene objects, saved PlayerPrefs values and the log text
/// Run returns, where played sounds and platform calls show up. PlayerPrefs are seeded before a
/// script runs, so the saved language, stars and switches decide what the scenes show. The asserts
/// expect level 0 to be the album menu, 1 the study cards and 2 the exam. Within a test, later
/// steps depend on state left by earlier ones, such as a carousel position read before leaving the
/// menu. The last few tests call static members directly: the app catalogue, the sheet reader,
/// debug output and frame time.
/// </summary>
public class Jobs : Game
{
	[Fact]
	public void StartUpWithResourcesHidesDownloaderAndStartsSavedLanguage()
	{
		// The language is saved before level 0 loads, so startup must pick it up and show the
		// Russian hint.
		PlayerPrefs.SetString("Language", "RU");
		string lines = Run("level 0\nwait 0.2");
		// The log must show that the resource check was taken, which is what keeps the downloader
		// window hidden.
		Assert.Contains("IsResourcesAvailable() == Flag", lines);
		Assert.False(Find("DownloaderWindow").activeSelf);
		Assert.True(Find("Menu").activeSelf);
		Assert.Equal(LanguageCode.RU, Language.CurrentLanguage());
		Assert.Equal("Выберите альбом", Get<UILabel>("HintLabel").text);
	}

	[Fact]
	public void MenuAlbumPressShowsAndSaysItsNameAndItsStars()
	{
		// Stars are stored per album and per language; with English active only the EN value of 2
		// counts, giving "**o", and the RU value of 3 is ignored.
		PlayerPrefs.SetInt("stars:AnimalsHome-EN", 2);
		PlayerPrefs.SetInt("stars:AnimalsHome-RU", 3);
		Run("level 0\nwait 0.2\npress AnimalsHome\nwait 0.5");
		Assert.Equal("Farm Animals", Get<UILabel>("HintLabel").text);
		// The album name is only said while the album is held, so the one-second wait comes before
		// the release.
		Assert.Contains("Sound: AnimalsHome", Run("wait 1\nrelease AnimalsHome"));
		Run("wait 4");
		Assert.Equal("Select an album", Get<UILabel>("HintLabel").text);
		Assert.Equal("**o", Stars("AnimalsHome"));
		Assert.Equal("---", Stars("Birds"));
		Assert.False(Find("FullVersionBanner").activeSelf);
		// The third argument is decimal precision, so 225 must match after rounding to one decimal
		// place.
		Assert.Equal(225, Get<Camera>("CarouselCamera").orthographicSize, 1);
	}

	[Fact]
	public void AlbumTapOpensItsCardsAndBackRestoresCarousel()
	{
		// Dragging by -300 moves the carousel away from its start, so the position read next shows
		// whether it is restored later.
		Run("wait 0.2\npress Birds\ndrag Birds -300 0\nrelease Birds\nwait 2");
		float x = X("CarouselCamera");
		Run("click AnimalsHome\nwait 0.5");
		Assert.Equal(1, Application.loadedLevel);
		Transform cards = Find("Cards").transform;
		Assert.Equal(8, cards.childCount);
		Assert.Equal("cow", cards.GetChild(0).name);
		Run("click Back\nwait 0.5");
		Assert.Equal(0, Application.loadedLevel);
		// With precision 0 the stored position, rounded, must differ from -140 + 512 = 372, which
		// shows the drag really moved the camera.
		Assert.NotEqual(-140 + 512, x, 0);
		Assert.Equal(x, X("CarouselCamera"), 1);
	}

	[Fact]
	public void StudyCardsSayTheCardAndMoveByButtonsAndDrag()
	{
		Run("wait 0.2\nclick AnimalsHome\nwait 0.5");
		// Pressing Play must say the first card, cow, twice within two seconds.
		Assert.Equal(2, Regex.Matches(Run("click Play\nwait 2"), "Sound: cow").Count);
		Run("click Next\nwait 2");
		Assert.Equal(X("horse"), X("CardCamera"), 0);
		// A 700-pixel drag to the left moves one card on, from horse to pig.
		Run("press TouchArea\ndrag TouchArea -700 0\nrelease TouchArea\nwait 2");
		Assert.Equal(X("pig"), X("CardCamera"), 0);
		Assert.Contains("Sound: pig", Run("click pig\nwait 0.1"));
		Run("click Prev\nwait 2");
		Assert.Equal(X("horse"), X("CardCamera"), 0);
		// No wait is needed, since the exam level is already loaded when the click returns.
		Run("click ExamButton");
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void ExamAsksAgainMarksWrongCardOnceNamesRightOneInCapitalsAndEndsWithBalloons()
	{
		// With this switch on, a short Back in the exam only shows HintBack, and leaving needs the
		// long press used at the end of the settings test.
		PlayerPrefs.SetInt("LongTapExamExit", 1);
		OpenExam(1);
		// Limiting the exam to one card means the single right answer ends it.
		Run("set Exam Exam.MaxExamCardCount 1");
		Exam exam = Ready(0);
		// The wrong card is the next of the four, wrapping, so right 3 gives wrong 0 and it never
		// equals right.
		int right = exam.rightScreenCardIndex, wrong = (right + 1) % 4;
		string name = exam.screenCards[right].info.name;
		// The trailing newline keeps a longer sound name that starts with the same text from
		// matching.
		string asked = "Sound: " + exam.screenCards[right].info.resName + "\n";
		Assert.Equal(2, Regex.Matches(Run("wait 11"), asked).Count);
		string lines = Run("click Exam/Card" + wrong + "/Button\nwait 0.6\nclick Exam/Card" + wrong + "/Button\nwait 0.6");
		// Two clicks on the same wrong card must play the wrong sound only once.
		Assert.Single(Regex.Matches(lines, "Sound: wrong"));
		Assert.True(Find("Exam/Card" + wrong + "/ErrorSign").activeSelf);
		Run("click Back\nwait 0.3");
		Assert.Equal(2, Application.loadedLevel);
		Assert.True(Find("HintBack").activeSelf);
		Run("click Exam/Card" + right + "/Button\nwait 2.5");
		// Capital letters are on by default, so the named card is shown in upper case.
		Assert.Equal(name.ToUpper(), Get<UILabel>("Info").text);
		Run("wait 4");
		Assert.Equal(2, PlayerPrefs.GetInt("stars:AnimalsHome-EN", 0));
		Assert.Equal("0%", Get<MyFacebook>("Exam").testResult);
		// A balloon click logs the explosion before the click sound.
		Assert.Contains("Exploding...\nSound: click", Run("click Balloon(Clone)"));
		Run("wait 10");
		Assert.True(Find("Social").activeSelf);
	}

	[Fact]
	public void AwardIsPostedWithKidsNameOnceAndLogoutFollowsLogin()
	{
		OpenExam(1);
		Run("set Exam Exam.MaxExamCardCount 1");
		Answer(0, 0);
		Run("wait 25");
		Assert.True(Find("Social").activeSelf);
		// Share opens a name input whose reply goes to onFbInputDialogOK; the next line sends that
		// message directly in place of the dialog.
		Assert.Contains("VkApi.InputDialog(\"Enter the kid's name\", \"\", \"for example: Alice\", \"onFbInputDialogOK\"", Run("click Share"));
		string lines = Run("send Exam onFbInputDialogOK Alice");
		Assert.Contains("FB.Login() Callback:", lines);
		// The entered name is put into the posted description and saved under a per-language key.
		Assert.Contains("linkDescription=Alice has passed the exam \"Farm Animals\" in the app \"Kids Learn Animals\" with a result of 100%!", lines);
		Assert.Equal("Alice", PlayerPrefs.GetString("kidname-EN", ""));
		// A second Share is refused once the award has been posted.
		Assert.Contains("The award is already published.", Run("click Share"));
		Run("wait 1.5");
		Assert.True(Find("Logout").activeSelf);
		Run("click Logout\nwait 1.5");
		Assert.False(Find("Logout").activeSelf);
	}

	[Fact]
	public void SettingsSwitchLanguageAndKeepSwitchesTheExamObeys()
	{
		PlayerPrefs.SetInt("stars:AnimalsHome-RU", 1);
		// Opens the language settings, chooses RU and flips the capital letters switch.
		Run("level 0\nwait 0.2\nclick Language\nwait 0.2\nclick FlagRU/Selection\nclick CapitalLetters\nwait 0.2");
		Assert.Equal("RU", PlayerPrefs.GetString("Language", ""));
		Assert.Equal("Настройки", Get<UILabel>("Title").text);
		Assert.Equal("flag_ru", Get<UISprite>("FlagSprite").spriteName);
		// The default of 1 is passed, so reading 0 proves the switch stored its off state.
		Assert.Equal(0, PlayerPrefs.GetInt("CapitalLetters", 1));
		Assert.Equal("switch_off", Get<UISlicedSprite>("CapitalLetters/Image").spriteName);
		Assert.Equal("switch_on", Get<UISlicedSprite>("LongTapExamExit/Image").spriteName);
		Assert.False(Find("DebugPanel").activeSelf);
		Run("click Back\nwait 0.2");
		Assert.Equal("Выберите альбом", Get<UILabel>("HintLabel").text);
		// The RU star seeded earlier shows now that RU is the active language.
		Assert.Equal("*oo", Stars("AnimalsHome"));
		OpenExam(1);
		Exam exam = Answer(0, 0);
		string name = exam.screenCards[exam.rightScreenCardIndex].info.name;
		Run("wait 2.5");
		// With capitals off, the card name is shown unchanged.
		Assert.Equal(name, Get<UILabel>("Info").text);
		Run("click Back\nwait 0.3");
		Assert.Equal(2, Application.loadedLevel);
		// A 3.5-second press on Back leaves the exam, where the short click above stayed.
		Run("press Back\nwait 3.5\nrelease Back");
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void BackKeyShowsExitHintAndSecondPressQuits()
	{
		// The first Escape only shows the exit hint and must not quit.
		string lines = Run("wait 0.2\nkey Escape\nwait 0.7");
		Assert.True(Find("HintExit").activeSelf);
		Assert.DoesNotContain("Application.Quit()", lines);
		Assert.Contains("Application.Quit()", Run("key Escape\nwait 0.2\nkey Escape"));
	}

	[Fact]
	public void AppCatalogueGivesNamesLinksAndStartsInstalledApp()
	{
		// The cached app info is cleared by reflection before each URL read, so the next property
		// works it out again.
		Static(typeof(AppInfo), "currentAppInfo").SetValue(null, null);
		Assert.Equal("market://details?id=net.torvotor.LearnAnimalsEx", AppInfo.AppPurchaseURL);
		Static(typeof(AppInfo), "currentAppInfo").SetValue(null, null);
		Assert.Equal("http://play.google.com/store/apps/details?id=net.torvotor.LearnAnimalsEx", AppInfo.AppRateURL);
		// This variable makes the full app count as installed, so the current app becomes the full
		// version.
		Environment.SetEnvironmentVariable("GAME_INSTALLED_APPS", "net.torvotor.LearnAnimalsEx");
		Assert.Equal(AppInfo.ID.LearnAnimalsEx, AppInfo.Id);
		Assert.True(AppInfo.IsFullVersion);
		Assert.Equal("net.torvotor.LearnAnimalsEx", AppInfo.BundleId);
		Assert.Equal("torvotor-LearnAnimals-Full", AppInfo.CurrentAppInfo.appUrlScheme);
		Assert.Equal("Kids Learn Animals", AppInfo.CurrentAppInfo.getLocalizedAppName);
		AppInfo free = AppInfo.Get(AppInfo.ID.LearnAnimalsFree);
		Assert.False(free.isFullVersion);
		Assert.Equal("Kids Learn Animals (free)", free.getLocalizedAppName);
		Assert.Equal("market://details?id=net.torvotor.LearnAnimals", free.appDownloadURL);
		Assert.Equal("market://details?id=net.torvotor.LearnAnimalsEx", free.appPurchaseURL);
		Assert.Equal("http://play.google.com/store/apps/details?id=net.torvotor.LearnAnimals", free.appRateURL);
		Assert.False(AppInfo.IsAppInstalled(free));
		Assert.True(free.isAppInstalled);
		Assert.True(free.StartAppIfInstalled());
		// Starting the app goes through Android launch-intent calls, which are written to Output.
		Assert.Contains("getLaunchIntentForPackage(\"net.torvotor.LearnAnimals\")", Output.ToString());
		Assert.Contains(".startActivity(", Output.ToString());
	}

	[Fact]
	public void SheetReaderSkipsCommentsKeepsLastRepeatAndReadsFloats()
	{
		Assert.Equal("Cow", Language.Get("cow", "Cards"));
		// A key that begins with "//" is a comment line in the sheet, so the lookup returns an
		// empty string.
		Assert.Equal("", Language.Get("// resName", "Cards"));
		Assert.Equal("Pictures and sounds for kids.\nVersion 3.3", Language.Get("CREDITS_TEXT"));
		// The sheet has a comment line, a CRLF ending, spaces around "=", a blank line, a value
		// that contains "=" and a repeated key; only the first "=" splits a line, and the last a,
		// 2.5, wins.
		byte[] sheet = Encoding.UTF8.GetBytes("// a=0\r\na = 1.5\n\nb=x=y\na=2.5\nc=no");
		Assert.Equal(new Dictionary<string, string> { { "a", "2.5" }, { "b", "x=y" }, { "c", "no" } }, new DictionaryReader(sheet).ReadDictionary());
		// The float reader keeps only values that parse, so b and c are dropped.
		Assert.Equal(new Dictionary<string, float> { { "a", 2.5f } }, new DictionaryReader(sheet).ReadDictionaryFloat());
	}

	[Fact]
	public void FacebookTestSceneLogsInitLoginPublishLogoutAndLoadsImage()
	{
		Run("level FacebookTest\nwait 0.1\nclick Init\nclick Login\nwait 0.1");
		string log = Get<UILabel>("Log").text;
		Assert.Contains("LoginCallback:Login was successful!", log);
		Assert.Contains("publish_actions", log);
		Assert.StartsWith("Initialized: True  IsLoggedIn:True", Get<UILabel>("Status").text);
		Run("click Init");
		// A second Init replaces the log text rather than adding to it.
		Assert.Equal("FB.Init completed: Is user logged in? True\n", Get<UILabel>("Log").text);
		Run("click Publish\nwait 0.2");
		Assert.Contains("Callback:Success Response:", Get<UILabel>("Log").text);
		Run("click Logout\nwait 0.1");
		Assert.Contains("IsLoggedIn:False", Get<UILabel>("Status").text);
		UITexture image = Get<UITexture>("Image");
		Assert.True(Get<FacebookTest>("FacebookTest").LoadImageToUITexture(image, "award.png"));
		Assert.NotNull(image.mainTexture);
	}

	[Fact]
	public void MenuLayoutFollowsScreenSize()
	{
		// At 1280 wide the scroller frame is 96 percent of the width, 1228.8.
		Run("wait 0.2\nscreen 1280 720\nwait 0.5");
		Assert.Equal(1280 * 0.96f, Find("ScrollerFrame").transform.localScale.x, 1);
		Assert.Equal(222, Find("Shelf").transform.localScale.x);
		Assert.Equal(222, Find("ShelfShadow").transform.localScale.x);
		Assert.Equal(new Vector3(1280, 720, 0), Get<BoxCollider>("Background").size);
		// The background texture shows 1/1.2, about 0.833, of its width, checked to three
		// decimals.
		Assert.Equal(1 / 1.2f, Get<UITexture>("Background").uvRect.width, 3);
		Run("level 2\nwait 0.5\nscreen 1024 768\nwait 0.2");
		Assert.Equal(-768, Find("Exam/Card0").transform.localPosition.x, 1);
	}

	[Fact]
	public void DeveloperToolsPickImageCentreAndShowFpsCameraParamsAndTime()
	{
		// Turns on centre picking, drags to pick a point, then asks for the JSON output.
		Run("wait 0.2\nclick AnimalsHome\nwait 1\nset TouchArea SelectImageCenter.selectNow true\nset TouchArea SelectImageCenter.maxAspect 5\nwait 0.1\npress TouchArea\ndrag TouchArea 256 -192\nrelease TouchArea\nwait 0.1\nset TouchArea SelectImageCenter.generateJSON true");
		SelectImageCenter picker = Get<SelectImageCenter>("TouchArea");
		// The short form prints three decimals, while the full JSON below prints bare numbers.
		Assert.Equal("imageCenter: {x:50.000, y:-50.000, z:2.000},", picker.jsonImageCenterStr);
		Assert.Contains("imageCenter: {x:50, y:-50, z:2 }", picker.jsonStr);
		// The sight marker is placed at the drag end, 256 and -192, with z set to -10.
		Assert.Equal(new Vector3(256, -192, -10), Find("Sight(Clone)").transform.localPosition);
		Run("set TouchArea SelectImageCenter.maxAspect 1.6\nwait 0.1\nset TouchArea SelectImageCenter.selectNow false");
		// The frame rate shown, 30, matches the 1/30 delta time checked at the end.
		Assert.Equal("FrameRate = 30.00", Get<UILabel>("Fps").text);
		DebugInfo.Write("hello");
		Assert.Equal("hello", Get<UILabel>("DebugLabel").text);
		// Level 3 logs a greeting followed by 0.
		Assert.Contains("Hello!!!\n0\n", Run("level 3\nwait 2"));
		Assert.StartsWith("Cam:1024x768  wp:", Get<UILabel>("CameraLabel").text);
		Assert.Equal(1 / 30f, MyTime.deltaTime, 3);
	}
}
