// The Player: the console program that plays the Unity player's part (see Session.cs and the README).
using System;
using System.IO;

namespace Player
{
	public static class Program
	{
		/// <summary>
		/// dotnet run --project stubs/Player -- [SCENE] [SCRIPT] [--data DIR] [--lang LANGUAGE]
		/// SCENE defaults to DebugMain; the script's lines come from SCRIPT or standard input.
		/// </summary>
		public static int Main(string[] args)
		{
			string scene = "DebugMain", script = null, data = null;
			int positional = 0;
			for (int i = 0; i < args.Length; i++)
			{
				if (args[i] == "--data") data = args[++i];
				else if (args[i] == "--lang")
				{
					// Only a language whose message files are all here runs every screen.
					if (args[++i] == "English") continue;
					Console.Error.WriteLine("[player] --lang " + args[i] + " refused: the game's message files are here for English only");
					return 1;
				}
				else if (positional++ == 0) scene = args[i];
				else script = args[i];
			}
			Session session = new Session(Console.Out);
			session.Start(scene, data);
			TextReader input = script == null ? Console.In : new StreamReader(script);
			string line;
			while (!session.Quit && (line = input.ReadLine()) != null)
			{
				Console.WriteLine("> " + line);
				session.Run(line);
			}
			return 0;
		}
	}
}
