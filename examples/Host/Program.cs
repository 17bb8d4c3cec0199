// The start: applies the settings, registers the scenes, loads SplashScene and runs the typed
// commands from stdin, one a line, until quit, end of input or Application.Quit.
//   dotnet run --project examples/Host [--language L] [--playerprefs FILE] [--data DIR]
//                                      [--promo-server URL] [--seed N]
// Each option may instead come from the environment: LANGUAGE, PLAYERPREFS, DATA, PROMO_SERVER, SEED.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Host
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			var language = Setting(args, "LANGUAGE");
			if (language != null)
				Application.systemLanguage = (SystemLanguage)Enum.Parse(typeof(SystemLanguage), language, true);
			PlayerPrefs.FilePath = Setting(args, "PLAYERPREFS") ?? Path.Combine(Path.GetTempPath(), "naval-game-playerprefs.txt");
			Application.dataPath = Setting(args, "DATA") ?? FindSrc();
			// The promo server stand-in on this machine (README); the address written in the code is never used.
			Crosspromo.Main.ServerURL = Setting(args, "PROMO_SERVER") ?? "http://127.0.0.1:8085/";
			var seed = Setting(args, "SEED");
			if (seed != null)
				UnityEngine.Random.InitState(int.Parse(seed));

			Scenes.Register();
			SceneManager.LoadScene("SplashScene");
			var commands = new Commands();
			bool echo = Console.IsInputRedirected;
			string line;
			while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
			{
				if (echo)
					Engine.Log.WriteLine("> " + line);
				if (!commands.Execute(line))
					break;
			}
			Engine.Log.Flush();
		}

		/// <summary>The option --name value (NAME lower-cased, _ as -), else the environment variable NAME.</summary>
		static string Setting(string[] args, string name)
		{
			var option = "--" + name.ToLowerInvariant().Replace('_', '-');
			for (int i = 0; i + 1 < args.Length; i++)
				if (args[i] == option)
					return args[i + 1];
			return Environment.GetEnvironmentVariable(name);
		}

		/// <summary>The repo's src folder (the one holding Resources/), looked for up from the current directory, then from the executable.</summary>
		static string FindSrc()
		{
			foreach (var start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
				for (var dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
					if (Directory.Exists(Path.Combine(dir.FullName, "src", "Resources")))
						return Path.Combine(dir.FullName, "src");
			return Path.Combine(Directory.GetCurrentDirectory(), "src");
		}
	}
}
