// The rules and branches the jobs rest on: exam stars and errors, unique cards, few cards, long
// clicks, timeouts, missing texts, the carousel's bounds, the expansion-file download.
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Example;
using UnityEngine;
using Xunit;

/// <summary>
/// Rules builds on the same Game start as Jobs. Its checks read prefs, printed lines and object
/// fields straight after Run.
/// </summary>
public class Rules : Game
{
	// wrongTaps: per question, taps on one wrong card before the right one
	[Theory]
	[InlineData("00000000", 3, true)]
	[InlineData("20000000", 2, true)]
	[InlineData("11000000", 1, false)]
	public void ExamStarsFollowErrorsCountedOncePerQuestion(string wrongTaps, int stars, bool sharing)
	{
		// Seed 2 fixes the card order. wrongTaps holds one digit per question, eight in all.
		OpenExam(2);
		for (int q = 0; q < wrongTaps.Length; q++)
		{
			// Subtracting '0' turns the digit character into its number, e.g. '2' gives 2.
			Answer(q, wrongTaps[q] - '0');
		}
		Run("wait 30");
		// "20000000" (two taps on one wrong card) gives 2 stars, like one error, but "11000000"
		// (errors in two questions) gives 1. Errors are counted once per question.
		Assert.Equal(stars, PlayerPrefs.GetInt("stars:AnimalsHome-EN", 0));
		// With one star the game is expected back in the menu (level 0) instead of the sharing
		// screen.
		Assert.Equal(sharing ? 2 : 0, Application.loadedLevel);
		Assert.True(!sharing || Find("Social").activeSelf);
	}

	[Fact]
	public void ExamScreenCardsAreAllDifferentAndOneIsAsked()
	{
		OpenExam(3);
		for (int q = 0; q < 8; q++)
		{
			Exam exam = Answer(q, 0);
			string[] shown = exam.screenCards.Select(c => c.info.resName).ToArray();
			// All four screen cards must have different resource names, and the asked card must be
			// examCardInfos[q].
			Assert.Equal(4, shown.Distinct().Count());
			Assert.Equal(exam.examCardInfos[q].resName, shown[exam.rightScreenCardIndex]);
		}
	}

	// cards: of Farm Animals, named in English; one praise clip
	[Theory]
	[InlineData(1)]
	[InlineData(2)]
	[InlineData(4)]
	public void ExamWithFewCardsNamedAndOnePraiseClipComesToItsEnd(int cards)
	{
		// The resources are swapped before the exam starts, so the exam only has the named cards
		// to choose from.
		FewCardsNamed(cards);
		// Within fails the test with "the game hangs" if the exam with fewer cards does not finish
		// in 60 seconds.
		Within(60, () =>
		{
			OpenExam(1);
			for (int q = 0; q < cards; q++)
			{
				Answer(q, 0);
			}
			Run("wait 30");
		});
		// With right2 removed, every right answer plays right1, so the count equals the number of
		// cards.
		Assert.Equal(cards, Regex.Matches(Output.ToString(), "Sound: right1").Count);
		Assert.True(Find("Social").activeSelf);
	}

	[Fact]
	public void ImageCentrePickerWaitsForACard()
	{
		FewCardsNamed(8);
		string lines = Run("wait 0.2\nclick Birds\nwait 1\nset TouchArea SelectImageCenter.selectNow true\nwait 0.1\nclick TouchArea\nset TouchArea SelectImageCenter.selectNow false\nwait 0.1");
		Assert.Equal(1, Application.loadedLevel);
		// Birds has no card named here; clicking the picker area in that album must print no
		// exception.
		Assert.DoesNotContain("Exception", lines);
	}

	// A copy of the resources where English names only the first cards of Farm Animals and no card
	// of Birds, with one praise clip
	static void FewCardsNamed(int farmCards)
	{
		// Each file is copied under the same relative path into a new temporary folder.
		string from = Path.Combine(AppContext.BaseDirectory, "Resources"), to = Directory.CreateTempSubdirectory().FullName;
		foreach (string file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
		{
			Directory.CreateDirectory(Path.GetDirectoryName(to + file.Substring(from.Length)));
			File.Copy(file, to + file.Substring(from.Length));
		}
		// Lines are dropped by their "resName=" prefix. With farmCards 2, only the first two Farm
		// Animals lines stay among the removed cards' lines.
		string[] unnamed = StudyCards.animalsHomeEx.Skip(farmCards).Concat(StudyCards.animalsBirds).Select(c => c.resName + "=").ToArray();
		string sheet = Path.Combine(to, "Languages/EN/Cards.txt");
		File.WriteAllLines(sheet, File.ReadAllLines(sheet).Where(line => !unnamed.Any(line.StartsWith)));
		File.Delete(Path.Combine(to, "Common/EN/Exam/Right/right2.wav"));
		// The game is started again on the copy. Game's constructor resets GAME_RESOURCES to null
		// for the next test.
		Environment.SetEnvironmentVariable("GAME_RESOURCES", to);
		Host.Start();
	}

	[Fact]
	public void LongClickSendsOnlyWhenHeldPastItsTime()
	{
		string lines = Run("wait 3\npress About\nwait 1\nrelease About\nwait 0.5");
		// A one-second hold sends no long click and shows the long-tap hint instead.
		Assert.DoesNotContain("OnButtonAboutLongClick", lines);
		Assert.Equal(0, Application.loadedLevel);
		Assert.True(Find("HintLongTap").activeSelf);
		// Held for 2.5 seconds, the long click opens level 3 without any release.
		Run("press About\nwait 2.5");
		Assert.Equal(3, Application.loadedLevel);
		Run("click Back");
		Assert.Equal(0, Application.loadedLevel);
		// an instant long click is sent on press only (a tap within one frame)
		Run("wait 0.2\nset About MyButton.instantLongClickEvent true");
		int sends = Regex.Matches(Output.ToString(), "Send: OnButtonAboutLongClick").Count;
		// Press and Release come straight one after the other, within one frame. The count of
		// sends must grow by exactly one.
		UICamera.Press(Find("About"));
		UICamera.Release(Find("About"));
		Assert.Equal(sends + 1, Regex.Matches(Output.ToString(), "Send: OnButtonAboutLongClick").Count);
	}

	[Fact]
	public void TimeoutIsReachedOnlyAfterItsSecondsAndIdleOnEveryNthCall()
	{
		// A start of -1000 lies far in the past, so the first call reports a timeout and resets
		// start to the current time.
		float start = -1000;
		Assert.True(Utils.IsTimeoutReached(ref start, 0.5f));
		Assert.Equal(Time.realtimeSinceStartup, start);
		Assert.False(Utils.IsTimeoutReached(ref start, 0.5f));
		Run("wait 0.4");
		// Start was reset, so 0.4 seconds later the 0.5-second timeout is not yet reached, and
		// after 0.6 in all it is.
		Assert.False(Utils.IsTimeoutReached(ref start, 0.5f));
		Run("wait 0.2");
		Assert.True(Utils.IsTimeoutReached(ref start, 0.5f));
		int counter = 0;
		string idle = "";
		for (int i = 0; i < 6; i++)
		{
			idle += Utils.CheckIdle(ref counter, 3) ? "+" : "-";
		}
		// With 3, every third call reports idle: calls 3 and 6.
		Assert.Equal("--+--+", idle);
	}

	[Fact]
	public void MissingKeyOrSheetGivesEmptyText()
	{
		Assert.Equal("", Language.Get("NO_SUCH_KEY"));
		Assert.Equal("", Language.Get(null));
		Assert.Equal("", Language.Get("cow", "NoSuchSheet"));
		// A key that exists in another sheet also gives "" when looked up in Cards.
		Assert.Equal("", Language.Get("SELECT_ALBUM", "Cards"));
	}

	[Fact]
	public void CarouselCameraStaysInsideAlbumsAfterLargeDrags()
	{
		// albums 280 wide, 320 apart from x 0; the view is 1024 wide
		float first = -140 + 512, last = 7 * 320 + 140 - 512;
		Run("wait 0.2");
		Assert.Equal(first, X("CarouselCamera"), 0);
		// A drag of 9000 goes far past either end; the camera must stop at the bound.
		Run("press AnimalsHome\ndrag AnimalsHome -9000 0\nrelease AnimalsHome\nwait 3");
		Assert.Equal(last, X("CarouselCamera"), 0);
		Run("press zHuman\ndrag zHuman 9000 0\nrelease zHuman\nwait 3");
		Assert.Equal(first, X("CarouselCamera"), 0);
	}

	[Fact]
	public void DownloaderIsRefusedThenFindsExpansionFileAndReopensMenu()
	{
		string obb = Directory.CreateTempSubdirectory().FullName;
		// An empty resources folder and an empty expansion folder make the restarted game show the
		// downloader.
		Environment.SetEnvironmentVariable("GAME_RESOURCES", Directory.CreateTempSubdirectory().FullName);
		Environment.SetEnvironmentVariable("GAME_OBB_PATH", obb);
		Host.Start();
		Assert.True(Find("DownloaderWindow").activeSelf);
		Assert.False(Find("Menu").activeSelf);
		Assert.Equal("Additional resources are required to download from server", Get<UILabel>("Message").text);
		string lines = Run("click Download\nwait 2");
		Assert.Contains("the licence server refused the download", lines);
		Assert.DoesNotContain("LoadLevel(0)", lines);
		// An expansion file named for the full version appears in the watched folder. Within 1.5
		// seconds the game reloads level 0 and starts the downloader again.
		File.WriteAllText(Path.Combine(obb, "main.1.net.torvotor.LearnAnimalsEx.obb"), "");
		lines = Run("wait 1.5");
		Assert.Contains("DIS Application.LoadLevel(0)\nDIS MyObbDownloader.Start()", lines);
		Assert.Equal("Resources are not available or incorrect. Please, reinstall the application.", Get<UILabel>("Message").text);
		Assert.Contains("Application.Quit()", Run("click Exit"));
	}
}
