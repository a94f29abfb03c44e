// The start of every test: fresh player prefs and language sheets, level 0 opened through the host, printed lines kept.
using System;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Game : IDisposable
{
	readonly TextWriter console = Console.Out;
	protected readonly StringWriter Output = new StringWriter();

	protected Game()
	{
		Environment.SetEnvironmentVariable("GAME_PREFS", Path.GetTempFileName());
		Environment.SetEnvironmentVariable("GAME_RESOURCES", null);
		Environment.SetEnvironmentVariable("GAME_OBB_PATH", null);
		((System.Collections.IDictionary)Static(typeof(Language), "sheets").GetValue(null)).Clear();
		PlayerPrefs.DeleteAll();
		Params.Put("CameraPosX", 0f);
		FB.Logout();
		Console.SetOut(Output);
		Host.Start();
	}

	public void Dispose()
	{
		Console.SetOut(console);
	}

	// A private static field of the game, to start it afresh as a new run of the program does
	protected static FieldInfo Static(Type type, string name)
	{
		return type.GetField(name, BindingFlags.NonPublic | BindingFlags.Static);
	}

	// Plays a part of a test; fails when the game hangs in it
	protected static void Within(int seconds, Action play)
	{
		Assert.True(Task.Run(play).Wait(seconds * 1000), "the game hangs");
	}

	// Runs commands, one a line; gives what they printed
	protected string Run(string commands)
	{
		int start = Output.GetStringBuilder().Length;
		foreach (string line in commands.Split('\n'))
		{
			Host.Execute(line);
		}
		return Output.ToString().Substring(start);
	}

	protected static GameObject Find(string path)
	{
		return Host.Find(path);
	}

	protected static T Get<T>(string path) where T : Component
	{
		return Host.Find(path).GetComponent<T>();
	}

	protected static float X(string path)
	{
		return Host.Find(path).transform.position.x;
	}

	// An album's stars as shown: * filled, o empty, - none
	protected static string Stars(string album)
	{
		string s = "";
		for (int i = 0; i < 3; i++)
		{
			UITexture star = Get<UITexture>(album + "/Stars/Star" + i);
			s += !star.enabled ? "-" : star.mainTexture.name == "star_filled" ? "*" : "o";
		}
		return s;
	}

	// From the menu into the exam of Farm Animals, its order fixed by the seed
	protected void OpenExam(int seed)
	{
		Run("wait 0.2\nclick AnimalsHome\nwait 0.5\nclick ExamButton");
		UnityEngine.Random.InitState(seed);
	}

	// Waits until question q is asked (at most 30 s)
	protected Exam Ready(int q)
	{
		for (int i = 0; i < 300 && Regex.Matches(Output.ToString(), @"\*{40}").Count <= q; i++)
		{
			Host.Execute("wait 0.1");
		}
		return Get<Exam>("Exam");
	}

	// Question q: wrong taps on one wrong card, then the right card
	protected Exam Answer(int q, int wrong)
	{
		Exam exam = Ready(q);
		int right = exam.rightScreenCardIndex;
		for (int i = 0; i < wrong; i++)
		{
			Run("click Exam/Card" + (right + 1) % 4 + "/Button\nwait 0.6");
		}
		Run("click Exam/Card" + right + "/Button");
		return exam;
	}
}
