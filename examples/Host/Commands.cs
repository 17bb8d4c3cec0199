// The start's command interpreter: runs typed commands one line at a time on the engine
// stand-in, for Program and the tests; everything it prints goes to Engine.Log.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Host
{
	public class Commands
	{
		public const string Usage =
			"load SCENE | wait SECONDS | click NAME [K] | press X Y | drag X Y | release X Y | tap X Y | key KEYCODE | type NAME TEXT | show | quit";

		// A cell shows the first of its marks in this order, else a visible ship.
		static readonly MarkType[] MarkOrder = { MarkType.Wound, MarkType.Mine, MarkType.Miss, MarkType.Sonar, MarkType.Warning };
		const string MarkChars = "XMo?!";

		static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

		/// <summary>Runs one command line (blank and # lines do nothing); false for quit.</summary>
		public bool Execute(string line)
		{
			var words = line.Trim().Split(new[] { ' ', '\t' }, 3, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0 || words[0].StartsWith("#"))
				return true;
			var command = words[0].ToLowerInvariant();
			if (command == "quit")
				return false;
			try
			{
				if (!Run(command, words.Skip(1).ToArray()))
					Engine.Log.WriteLine("Bad command: " + line.Trim() + " (commands: " + Usage + ")");
			}
			catch (Exception ex)
			{
				Engine.Log.WriteLine("Exception: " + ex);
			}
			return true;
		}

		bool Run(string command, string[] args)
		{
			float x = 0, y = 0;
			bool point = args.Length == 2 && float.TryParse(args[0], NumberStyles.Float, Inv, out x)
				&& float.TryParse(args[1], NumberStyles.Float, Inv, out y);
			switch (command)
			{
				case "load":
					if (args.Length != 1)
						return false;
					SceneManager.LoadScene(args[0]);
					return true;
				case "wait":
					float seconds;
					if (args.Length != 1 || !float.TryParse(args[0], NumberStyles.Float, Inv, out seconds))
						return false;
					Engine.Wait(seconds);
					return true;
				case "click":
					int k = 1;
					if (args.Length == 0 || args.Length == 2 && !int.TryParse(args[1], out k))
						return false;
					Click(args[0], k);
					return true;
				case "press":
				case "tap":
					if (!point)
						return false;
					Mouse(x, y, true);
					if (command == "tap")
						Mouse(x, y, false);
					return true;
				case "drag":
				case "release":
					if (!point)
						return false;
					Mouse(x, y, command == "drag" ? (bool?)null : false);
					return true;
				case "key":
					KeyCode key;
					if (args.Length != 1 || !Enum.TryParse(args[0], true, out key))
						return false;
					Engine.PressKey(key);
					Engine.Step();
					return true;
				case "type":
					if (args.Length == 0)
						return false;
					var text = Active<Text>().FirstOrDefault(t => t.name == args[0]);
					if (text == null)
						Engine.Log.WriteLine("No active Text named " + args[0]);
					else
						text.text = args.Length > 1 ? args[1].Trim() : "";
					return true;
				case "show":
					Show();
					return true;
			}
			return false;
		}

		/// <summary>Fires the onClick of the K-th (from 1) active Button named name.</summary>
		void Click(string name, int k)
		{
			var button = Active<Button>().Where(b => b.name == name).Skip(k - 1).FirstOrDefault();
			if (button == null)
				Engine.Log.WriteLine("No active Button named " + name + (k > 1 ? " #" + k : ""));
			else
				button.onClick.Invoke();
		}

		/// <summary>Moves the mouse, sets the button when held is given, runs one frame.</summary>
		static void Mouse(float x, float y, bool? held)
		{
			Engine.MoveMouse(x, y);
			if (held.HasValue)
				Engine.SetMouseButton(held.Value);
			Engine.Step();
		}

		/// <summary>Enabled components of type T on active scene objects, in creation order.</summary>
		static IEnumerable<T> Active<T>() where T : Component
		{
			foreach (var go in Engine.SceneObjects.Where(o => o.activeInHierarchy).ToList())
			{
				var c = go.GetComponent<T>();
				var behaviour = c as Behaviour;
				if (c != null && (behaviour == null || behaviour.enabled))
					yield return c;
			}
		}

		/// <summary>
		/// Prints the screen: the texts, the panels, the buttons, the visible ships that are not
		/// just an 'S' on a field (off a field, with an ability or sunk), the abilities in use and
		/// each visible field as a grid.
		/// </summary>
		public void Show()
		{
			var log = Engine.Log;
			foreach (var t in Active<Text>().Where(t => !string.IsNullOrWhiteSpace(t.text)))
				log.WriteLine(t.name + ": " + t.text + (t.material != null ? " [grey]" : ""));
			var panels = Engine.SceneObjects.Where(o => o.activeInHierarchy && (o.GetComponent<Panel>() != null || o.CompareTag(Kit.PanelTag)));
			log.WriteLine("panels: " + string.Join(", ", panels.Select(o => o.name)));
			log.WriteLine("buttons: " + string.Join(", ", Active<Button>().Select(b => b.name)));
			foreach (var ship in Active<Ship>().Where(s => !s.IsOnField || s.AbilityHandler._concreteAbility != null || s.Health.Dead))
				log.WriteLine(ShipLine(ship));
			foreach (var ability in Active<ActiveAbility>())
				log.WriteLine("ability " + ability.name + " at " + Format(ability.transform.position));
			var marks = Active<Mark>().ToList();
			foreach (var field in Active<Field>().Where(f => f.Grid != null))
				ShowField(field, marks);
		}

		static string ShipLine(Ship ship)
		{
			var line = string.Format(Inv, "ship {0} length {1} {2} at {3}", ship.name, ship.BodyLength, ship.Direction.ToString().ToLowerInvariant(), Format(ship.transform.position));
			if (ship.IsOnField)
				line += " on field";
			var ability = ship.AbilityHandler._concreteAbility;
			if (ability != null)
				line += " ability " + ability + (ability is ActiveAbility && ship.AbilityHandler.AbilityUsed ? " used" : "");
			return line + (ship.Health.Dead ? " sunk" : "");
		}

		static void ShowField(Field field, List<Mark> marks)
		{
			var origin = field.PointToVector(new Point(0, 0));
			var size = field.PointToVector(new Point(1, 0)).x - origin.x;
			Engine.Log.WriteLine(string.Format(Inv, "field {0}: cell (0,0) at {1}, cell size {2:0.##}", field.name, Format(origin), size));
			for (int y = 0; y < field.Height; y++)
			{
				var row = new StringBuilder();
				for (int x = 0; x < field.Width; x++)
					row.Append(CellChar(field, field.Grid[y, x], marks));
				Engine.Log.WriteLine(row.ToString());
			}
		}

		/// <summary>'.' sea, '#' no cell (or a cell showing another sprite than sea, as the map editor paints), 'S' a visible ship, or its mark.</summary>
		static char CellChar(Field field, Cell cell, List<Mark> marks)
		{
			var at = field.PointToVector(cell.PositionP);
			int rank = marks.Where(m => Mathf.Abs(m.transform.position.x - at.x) < 0.05f && Mathf.Abs(m.transform.position.y - at.y) < 0.05f)
				.Select(m => Array.IndexOf(MarkOrder, m.Type)).DefaultIfEmpty(-1).Min();
			if (rank >= 0)
				return MarkChars[rank];
			if (cell.HasShip && cell.Ship.gameObject.activeInHierarchy)
				return 'S';
			var sprite = cell.GetComponent<SpriteRenderer>().sprite;
			if (field.BeyondMap(cell.PositionP) || sprite != null && sprite.name != "Sea")
				return '#';
			return '.';
		}

		static string Format(Vector3 v)
		{
			return string.Format(Inv, "({0:0.##}, {1:0.##})", v.x, v.y);
		}
	}
}
