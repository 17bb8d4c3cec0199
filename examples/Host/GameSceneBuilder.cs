// The start's GameScene: Level with its dock and ship templates, marker, field template, ability
// factory and tiles; the placement, pause and game-over panels under PanelHolder; the pause
// button, the battle labels, the skills help, the sounds and the main-thread executer.
using System.Collections.Generic;
using UnityEngine;

namespace Host
{
	public static class GameSceneBuilder
	{
		const float CellSize = 0.75f;

		public static void Build()
		{
			Kit.Camera();
			var level = Kit.Obj("Level").AddComponent<Level>();
			level.abmanager = new AbilityManager();
			level.tilesData = Kit.Tiles();
			level.fieldPrefab = Kit.FieldTemplate();
			level.marker = BuildMarker();
			level.abilityFactory = BuildAbilities(level.marker);
			level.dock = BuildDock();
			Kit.Obj("MainThreadExecuter").AddComponent<MainThreadExecuter>();
			BuildSounds();
			BuildUi(level);
		}

		static Marker BuildMarker()
		{
			var marker = Kit.Obj("Marker").AddComponent<Marker>();
			marker.markTypes = new List<Mark>();
			foreach (MarkType type in System.Enum.GetValues(typeof(MarkType)))
			{
				var mark = Kit.Sprite(type + "Mark", null, Vector2.zero, new Vector2(CellSize, CellSize), false).gameObject.AddComponent<Mark>();
				mark.Type = type;
				marker.markTypes.Add(Kit.Template(mark));
			}
			return marker;
		}

		/// <summary>
		/// One template per ability. The renderer bounds and collider cover the cells that the
		/// ability's FollowMouse range implies around its position p (in cells, grid Y downward),
		/// shrunk a little so that VectorToPoint of the edges rounds into the edge cells.
		/// </summary>
		static AbilityFactory BuildAbilities(Marker marker)
		{
			var factory = Kit.Obj("AbilityFactory").AddComponent<AbilityFactory>();
			var mines = AbilityObject<MinesAbility>("MinesAbility", 0, 0, 20, 20); // the player's field, from any ship on it
			mines.Mark = marker.markTypes.Find(m => m.Type == MarkType.Mine);
			mines.MinesCount = 3;
			var submarine = AbilityObject<SubmarineAbility>("SubmarineAbility", -0.5f, 0, 4, 1); // x p-2..p+1
			submarine.Children = new List<SpriteRenderer>();
			for (int i = 0; i < 4; i++)
			{
				var cell = Kit.Sprite("SubmarineCell" + i, submarine.gameObject, Vector2.zero, new Vector2(CellSize, CellSize), false);
				cell.transform.localPosition = new Vector3((i - 2) * CellSize, 0);
				submarine.Children.Add(cell);
			}
			factory.AbilityPrefabs = new Ability[]
			{
				AbilityObject<TorpedoAbility>("TorpedoAbility", 0, 0, 1, 1),
				AbilityObject<SonarAbility>("SonarAbility", -1, 1, 3, 3), // p-2..p
				mines,
				AbilityObject<AoE4x4Ability>("AoE4x4Ability", -0.5f, 0.5f, 4, 4), // p-2..p+1
				AbilityObject<AoE5x5AsyncAbility>("AoE5x5AsyncAbility", 0, 0, 5, 5), // p-2..p+2
				submarine,
				Kit.Obj("StealthAbility").AddComponent<StealthAbility>()
			};
			foreach (var ability in factory.AbilityPrefabs)
				Kit.Template(ability);
			return factory;
		}

		/// <summary>An ability object; centre and size in cells, world y up.</summary>
		static T AbilityObject<T>(string name, float x, float y, float w, float h) where T : Ability
		{
			var size = new Vector2(w * CellSize - 0.1f, h * CellSize - 0.1f);
			var sr = Kit.Sprite(name, null, new Vector2(x * CellSize, y * CellSize), size, true);
			return sr.gameObject.AddComponent<T>();
		}

		static Dock BuildDock()
		{
			var cannon = Kit.Template(Kit.Sprite("Cannon", null, Vector2.zero, new Vector2(0.3f, 0.3f), false).gameObject.AddComponent<Cannon>());
			var dock = Kit.Obj("Dock").AddComponent<Dock>();
			dock.transform.position = new Vector3(1.66f, 1.48f);
			var ships = new List<Ship>();
			foreach (var prefix in new[] { "Ship", "AdvancedShip" })
				for (int length = 1; length <= 4; length++)
					ships.Add(ShipTemplate(prefix + length, length, cannon));
			dock.ShipPrefabs = ships.ToArray();
			return dock;
		}

		/// <summary>At identity rotation the body goes up (+y) from the head cell at the position.</summary>
		static Ship ShipTemplate(string name, int length, Cannon cannon)
		{
			var sr = Kit.Sprite(name, null, new Vector2(0, (length - 1) * CellSize / 2), new Vector2(CellSize, CellSize * length), true);
			var go = sr.gameObject;
			var settings = new CannonHandler.Settings();
			settings.CannonPrefab = cannon;
			settings.CannonPlaceholder = Kit.Obj("CannonPlace", go);
			go.AddComponent<CannonHandler>().Cannons.Add(settings);
			var health = go.AddComponent<HealthProvider>();
			health.spriteHandler = sr;
			health.alive = Kit.Blank(name + "Alive");
			health.dead = Kit.Blank(name + "Dead");
			go.AddComponent<AbilityHandler>();
			var ship = go.AddComponent<Ship>();
			ship.Name = name;
			ship.BodyLength = length;
			return Kit.Template(ship);
		}

		static void BuildSounds()
		{
			var sounds = Kit.Obj("ButtonClickedSound").AddComponent<ButtonClickedSound>();
			sounds.ffAudio = Sound("AoE4x4Sound", sounds);
			sounds.fxfAudio = Sound("AoE5x5Sound", sounds);
			sounds.SonarAudio = Sound("SonarSound", sounds);
			sounds.TorpedoAudio = Sound("TorpedoSound", sounds);
			sounds.MinesAudio = Sound("MinesSound", sounds);
			sounds.sdAudio = Sound("ShipDestroyedSound", sounds);
			sounds.loseAudio = Sound("LoseSound", sounds);
			sounds.winAudio = Sound("WinSound", sounds);
		}

		static AudioSource Sound(string name, Component parent)
		{
			return Kit.Obj(name, parent.gameObject).AddComponent<AudioSource>();
		}

		static void BuildUi(Level level)
		{
			var canvas = Kit.Obj("Canvas");
			var holder = Kit.Obj("PanelHolder", canvas).AddComponent<PanelHolder>();
			var prepare = Kit.Panel<PreparingPanel>("Prepare", holder.gameObject, Panels.Prepare);
			var pause = Kit.Panel<PausePanel>("Pause", holder.gameObject, Panels.Pause);
			var over = Kit.Panel<GameOverPanel>("GameOver", holder.gameObject, Panels.GameOver);
			holder.panels = new Panel[] { prepare, pause, over };
			holder.onSceneStartPanel = Panels.None;
			var texts = Kit.Obj("InGameLocalisation", canvas).AddComponent<InGameLocalisation>();

			// PreparingPanel reads exactly three buttons, children 0..2: rotate, auto, play (Invoke ids 1..3).
			Kit.Button("RotateBtn", prepare.gameObject, () => prepare.Invoke(1));
			texts.Auto = Kit.Label(Kit.Button("AutoBtn", prepare.gameObject, () => prepare.Invoke(2)), "AutoTxt");
			texts.Play = Kit.Label(Kit.Button("PlayBtn", prepare.gameObject, () => prepare.Invoke(3)), "PlayTxt");
			// Remove-ships (id 0) sits beside the panel, since a fourth button inside it breaks those
			// loops; it acts only while the panel is up, as if it were on it.
			Kit.Button("RemoveShipsBtn", canvas, () =>
			{
				if (prepare.gameObject.activeSelf)
					prepare.Invoke(0);
			});

			pause.Loading = Kit.Panel("PauseLoading", pause.gameObject);
			texts.QMainMenu = Kit.Text("PauseQuestionTxt", pause.gameObject);
			texts.Yes = Kit.Label(Kit.Button("ExitToMenuBtn", pause.gameObject, pause.ExtitBtn_Click), "PauseYesTxt");
			var resume = Kit.Button("ContinueBtn", pause.gameObject, pause.ContinueBtn_Click);
			texts.No = Kit.Label(resume, "PauseNoTxt");
			Kit.Button("RestartBtn", pause.gameObject, pause.RestartBtn_Click);

			over._win = Kit.Panel("WinBanner", over.gameObject);
			texts.Win = Kit.Text("WinTxt", over._win);
			over._lose = Kit.Panel("LoseBanner", over.gameObject);
			texts.Lose = Kit.Text("LoseTxt", over._lose);
			over.Loading = Kit.Panel("GameOverLoading", over.gameObject);
			for (int i = 1; i <= 3; i++)
			{
				over.FillLines.Add(Kit.Obj("Line" + i, over.gameObject, false));
				over.FillStars.Add(Kit.Panel("Star" + i, over.gameObject));
			}
			over.nextLevelBtn = Kit.Button("NextLevelBtn", over.gameObject, over.NextLvlBtn_Click).gameObject;
			over.restartBtn = Kit.Button("PlayAgainBtn", over.gameObject, over.RestartBtn_Click).gameObject;
			Kit.Button("GameOverExitBtn", over.gameObject, over.ExtitBtn_Click);

			var pauseBtn = Kit.Button("PauseBtn", canvas, level.PauseBtn_Click).gameObject;
			Kit.Image("SkillCover", canvas).gameObject.tag = "Oblozhka";
			Kit.Text("SkillTxt", canvas).gameObject.tag = "SkillTxt";
			Kit.Text("TurnTxt", canvas).gameObject.tag = "SNT";

			// PanelAboutSkills: child 0 the help view, child 1 the clocks.
			var skills = Kit.Obj("PanelAboutSkills", canvas).AddComponent<PanelAboutSkills>();
			var help = Kit.Panel("SkillsHelp", skills.gameObject);
			Kit.Panel("Clocks", skills.gameObject);
			skills.pauseBtn = pauseBtn;
			skills.Mines = Kit.Text("HelpMinesTxt", help);
			skills.Torpedo = Kit.Text("HelpTorpedoTxt", help);
			skills.FthxFth = Kit.Text("Help5x5Txt", help);
			skills.FxF = Kit.Text("Help4x4Txt", help);
			skills.Sonar = Kit.Text("HelpSonarTxt", help);
			Kit.Button("HelpNextBtn", help, skills.nextBtnClick);
			// Continue also gives input back (PauseBtn_Click took it), as closing the help does.
			resume.onClick.AddListener(skills.nextBtnClick);
		}
	}
}
