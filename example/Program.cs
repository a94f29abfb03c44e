// The start: does the engine's part and no more. It builds level 0, reads commands (one a line, from
// the file named as argument or from standard input) and runs the game's frames.
using System;
using System.IO;
using UnityEngine;

namespace Example
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			TextReader input = args.Length > 0 ? File.OpenText(args[0]) : Console.In;
			Host.Start();
			string line;
			while (!Engine.QuitRequested && (line = input.ReadLine()) != null)
			{
				if (!Host.Execute(line))
				{
					break;
				}
			}
			return 0;
		}
	}
}
