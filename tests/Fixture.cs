// The tests' shared set-up: a fresh engine, a seeded Random, a temporary copy of the game's data,
// a fresh PlayerPrefs file and a captured log for each test, the game statics a run changes put
// back, and the host's commands to drive the scenes the start builds.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using Host;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	public abstract class GameTest : IDisposable
	{
		internal static readonly string Repo = Path.GetDirectoryName(Path.GetDirectoryName(Source()));
		protected static readonly string Data = CopyData();
		protected readonly StringWriter Log = new StringWriter();
		readonly Commands commands = new Commands();
		readonly string prefs = Path.Combine(Data, Guid.NewGuid() + ".json");

		static GameTest()
		{
			Scenes.Register();
			AppDomain.CurrentDomain.ProcessExit += (s, e) => Directory.Delete(Data, true);
		}

		protected GameTest()
		{
			Engine.Reset();
			Engine.Log = Log;
			UnityEngine.Random.InitState(7);
			Application.dataPath = Data;
			Application.systemLanguage = SystemLanguage.English;
			PlayerPrefs.FilePath = prefs;
			PrecacheManager.firstLogin = false;
			PrecacheManager.campaignMode = false;
			PrecacheManager.levelPassedPrefs = new int[50];
			PrepareManager.timeForWhile = -1;
			RateGamePlusLocalisation.onetimeCheck = true;
			InGameController.permissionCollider = false;
			InGameController.gameMode = false;
			InGameController.gameOverMode = false;
			InGameLocalisation.textSkill = false;
			SoundScript._voiceOnOff = true;
			Vibration._vibroOnOff = true;
			Level.currLevel = 0;
			PvEManager.stars = 0;
			PvEManager._winner = null;
			Crosspromo.Main.ShowedInThisLaunch = false;
			Crosspromo.Main.ServerURL = "http://127.0.0.1:" + FreePort() + "/";
		}

		public virtual void Dispose()
		{
			Engine.Reset();
			Engine.Log = null;
			File.Delete(prefs);
		}

		static string Source([CallerFilePath] string path = "")
		{
			return path;
		}

		static string CopyData()
		{
			var to = Path.Combine(Path.GetTempPath(), "naval-tests-" + Guid.NewGuid().ToString("N"));
			var from = Path.Combine(Repo, "src", "Resources");
			foreach (var file in Directory.GetFiles(from, "*.txt", SearchOption.AllDirectories))
			{
				var target = Path.Combine(to, "Resources", Path.GetRelativePath(from, file));
				Directory.CreateDirectory(Path.GetDirectoryName(target));
				File.Copy(file, target);
			}
			return to;
		}

		internal static int FreePort()
		{
			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			return port;
		}

		/// <summary>Runs the commands, one a line; returns what they logged.</summary>
		protected string Run(params string[] lines)
		{
			int from = Log.GetStringBuilder().Length;
			foreach (var line in lines)
				commands.Execute(line);
			return Log.ToString().Substring(from);
		}

		/// <summary>The main menu, loaded as the splash loads it.</summary>
		protected string Menu()
		{
			return Run("load MainScene", "wait 0.1");
		}

		/// <summary>A quick game from the menu, to the ship placement.</summary>
		protected string Placement(string difficulty = "Easy", string type = "Classic")
		{
			Menu();
			return Run("click FastGameBtn", "click " + difficulty + "Btn", "click " + type + "Btn", "wait 1");
		}

		/// <summary>A quick game with the fleet auto-located, from Play on.</summary>
		protected string Battle(string difficulty = "Easy", string type = "Classic")
		{
			Placement(difficulty, type);
			return Run("click AutoBtn", "click PlayBtn", "wait 0.1");
		}

		protected static string At(Vector3 v)
		{
			return string.Format(CultureInfo.InvariantCulture, "{0} {1}", v.x, v.y);
		}

		protected static string Tap(Field field, Point p)
		{
			return "tap " + At(field.PointToVector(p));
		}

		protected static T[] All<T>() where T : Component
		{
			return Engine.SceneObjects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<T>()).Where(c => c != null).ToArray();
		}

		protected static GameObject Obj(string name)
		{
			return Engine.SceneObjects.First(o => o.name == name);
		}

		/// <summary>The player's field, then the bot's, as PvEManager creates them.</summary>
		protected static Field[] Fields
		{
			get { return All<Field>(); }
		}

		protected static Cell[] Cells(Field field)
		{
			return field.Grid.Cast<Cell>().ToArray();
		}

		/// <summary>Row y of the n-th field grid in a `show` output.</summary>
		protected static string Row(string shown, int n, int y)
		{
			var lines = shown.Split('\n').Select(l => l.TrimEnd('\r')).ToList();
			int at = lines.Select((l, i) => l.StartsWith("field ") ? i : -1).Where(i => i >= 0).ElementAt(n);
			return lines[at + 1 + y];
		}

		protected static string Grid(string shown, int n)
		{
			return string.Join("\n", Enumerable.Range(0, 10).Select(y => Row(shown, n, y)));
		}

		protected static FieldConfig Config(int id)
		{
			return new JSONHelper<FieldConfig>().ParseFrom("Fields/" + id);
		}

		/// <summary>A field from Fields/id built in the running GameScene, moved clear of the others.</summary>
		protected static Field NewField(int id, float x)
		{
			var field = Field.Create(Config(id));
			field.transform.position = new Vector3(x, 0);
			return field;
		}

		/// <summary>A ship from the dock's templates with its head at p of the field.</summary>
		protected static Ship NewShip(string name, Field field, int x, int y, Ship.Orientation direction = Ship.Orientation.Horizontal)
		{
			var ship = Level.Dock.CreateShip(name, direction);
			ship.PositionV(field.PointToVector(new Point(x, y)));
			return ship;
		}

		protected void NoExceptions()
		{
			Assert.DoesNotContain("Exception", Log.ToString());
		}
	}
}
