// Stand-in for the app store's expansion-file downloader: finds the main expansion file in a folder
// (setting GAME_OBB_PATH); a download has to pass the store's licence check, and the stand-in's
// licence server refuses every request, so nothing is ever fetched.
using System;
using System.IO;

public static class GooglePlayDownloader
{
	static string licenceKey;

	// Keeps the app's public licence key for the licence check.
	public static void Initialize(string key)
	{
		licenceKey = key;
	}

	// The folder of the expansion files (GAME_OBB_PATH); null when it is not set, as when the
	// external storage is not available.
	public static string GetExpansionFilePath()
	{
		string path = Environment.GetEnvironmentVariable("GAME_OBB_PATH");
		return string.IsNullOrEmpty(path) ? null : path;
	}

	// The first main expansion file ("main.*.obb") in the folder, else null.
	public static string GetMainOBBPath(string path)
	{
		if (string.IsNullOrEmpty(path) || !Directory.Exists(path))
		{
			return null;
		}
		string[] files = Directory.GetFiles(path, "main.*.obb");
		Array.Sort(files, StringComparer.Ordinal);
		return files.Length > 0 ? files[0] : null;
	}

	// Asks the licence server for the download; it refuses, so nothing is fetched.
	public static void FetchOBB()
	{
		if (!IsLicensed(licenceKey))
		{
			Console.WriteLine("GooglePlayDownloader.FetchOBB: the licence server refused the download; nothing fetched");
		}
	}

	// The stand-in's licence server: no key passes.
	static bool IsLicensed(string key)
	{
		return false;
	}
}
