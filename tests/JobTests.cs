// One test a job (J1..J16 of the scope): each drives the scenes the start builds with the start's
// commands and checks what a player would see.
using System;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class JobTests : GameTest
	{
		/// <summary>
		/// The test expects a stored Sound and Vibro of 1 to mean off, since both off overlays
		/// appear once the settings panel opens.
		/// </summary>
		[Fact]
		public void J1_SplashShowsLogoByLanguageAppliesSettingsThenMenu()
		{
			PlayerPrefs.SetInt("Sound", 1);
			PlayerPrefs.SetInt("Vibro", 1);
			// Ukrainian is expected to pick the RuLogo panel, just as J15 expects Belarusian to
			// give the Russian labels.
			Application.systemLanguage = SystemLanguage.Ukrainian;
			// At 2.9 s the splash is still up, and 0.2 s more (3.1 s in all) is enough for the
			// menu to take clicks, so the switch is expected between the two.
			Assert.Contains("panels: RuLogo", Run("load SplashScene", "wait 2.9", "show"));
			var shown = Run("wait 0.2", "click SettingsBtn", "wait 0.1", "show");
			Assert.Contains("panels: MenuSettings, SoundOffOverlay, VibroOffOverlay", shown);
		}

		[Fact]
		public void J2_MenuButtonsBackAndQuitDialog()
		{
			// The quick game label is read from the main menu before any click, which checks the
			// English text for a default system language.
			Assert.Contains("FastGameTxt: Quick game", Menu() + Run("show"));
			Assert.Contains("panels: GameModeChoosing", Run("click FastGameBtn", "show"));
			Assert.Contains("panels: MainMenu", Run("click ModeBackBtn", "show"));
			Assert.Contains("panels: MissionChoosing", Run("click CampaignBtn", "show"));
			Assert.Contains("panels: MainMenu", Run("key Escape", "show"));
			Assert.Contains("panels: MenuSettings", Run("click SettingsBtn", "show"));
			Assert.Contains("panels: MainMenu", Run("click SettingsBackBtn", "show"));
			Assert.Contains("panels: QPlaze", Run("click GameTypeBtn", "show"));
			Assert.Contains("panels: WaitingForOponent", Run("click TypeOnlineBtn", "show"));
			// The 0.1 s wait lets the cancel take effect before the panel list is read.
			Assert.Contains("panels: MainMenu", Run("click WaitingCancelBtn", "wait 0.1", "show"));
			// With no panel above the main menu, Escape opens the quit dialog, and the ad with id
			// 16 is expected to be hidden while the dialog is up.
			var shown = Run("key Escape", "show");
			Assert.Contains("QuitQuestionTxt: Quit the game?", shown);
			Assert.Contains("Ad hide 16", shown);
			shown = Run("click QuitNoBtn", "show");
			Assert.Contains("Ad show 16", shown);
			Assert.DoesNotContain("QuitDialog", shown);
			// Escape reopens the dialog so that QuitYesBtn is on screen, and Yes must set the
			// engine's quit request.
			Run("key Escape", "click QuitYesBtn");
			Assert.True(Engine.QuitRequested);
			NoExceptions();
		}

		[Fact]
		public void J3_SettingsTogglesAreSavedAndAppliedByTheNextSplash()
		{
			Menu();
			Assert.Contains("SoundOffOverlay, VibroOffOverlay", Run("click SettingsBtn", "wait 0.1", "click SoundBtn", "click VibroBtn", "show"));
			// Setting both static flags back to on before the splash reloads means the overlays
			// seen afterwards can only come from the saved prefs.
			SoundScript._voiceOnOff = true;
			Vibration._vibroOnOff = true;
			Assert.Contains("SoundOffOverlay, VibroOffOverlay", Run("load SplashScene", "wait 3.1", "click SettingsBtn", "wait 0.1", "show"));
			Assert.DoesNotContain("SoundOffOverlay", Run("click SoundBtn", "show"));
			// Turning sound back on stores 2 and leaves Vibro at 1, so the test expects 2 to mean
			// on and 1 to mean off.
			Assert.Equal(2, PlayerPrefs.GetInt("Sound"));
			Assert.Equal(1, PlayerPrefs.GetInt("Vibro"));
		}

		[Fact]
		public void J4_QuickGameLoadsTheChosenModeAndDifficulty()
		{
			Menu();
			// The chosen difficulty is the one drawn without grey, so after HardBtn Easy is grey
			// and Hard is not.
			var shown = Run("click FastGameBtn", "click HardBtn", "show");
			Assert.Contains("EasyTxt: Easy [grey]", shown);
			Assert.DoesNotContain("HardTxt: Hard [grey]", shown);
			// At 0.3 s the mode is still loading, and a further 0.5 s (0.8 s in all) reaches ship
			// placement with the advanced ships.
			Assert.Contains("ModeLoading", Run("click AdvancedBtn", "wait 0.3", "show"));
			shown = Run("wait 0.5", "show");
			Assert.Contains("TurnTxt: Place your ships", shown);
			Assert.Contains("ship AdvancedShip4(Clone) length 4", shown);
			Assert.Equal("Hard", MissionFactory.Current.Difficulty);
		}

		[Fact]
		public void J5_CampaignShowsProgressAndStartsUnlockedMissions()
		{
			// Progress keys count from zero while mission IDs count from one: key "0" with 3 gives
			// M1 three stars, key "1" with 1 gives M2 one star, M3 is current and M4 is locked.
			PlayerPrefs.SetInt("0", 3);
			PlayerPrefs.SetInt("1", 1);
			Menu();
			var shown = Run("click CampaignBtn", "wait 0.1", "show");
			Assert.Contains("M1Passed, M1Star1, M1Star2, M1Star3, M2Passed, M2Star1, M3Current, M4Locked", shown);
			// Clicking a locked mission must not start loading, even after a second.
			Assert.DoesNotContain("MissionLoading", Run("click Mission4", "wait 1", "show"));
			Assert.Contains("TurnTxt: Place your ships", Run("click Mission3", "wait 1", "show"));
			Assert.Equal(3, MissionFactory.Current.ID);
			// Leaving a campaign mission is expected to go back to the mission list, not to the
			// main menu.
			Assert.Contains("panels: MissionChoosing", Run("click PauseBtn", "click ExitToMenuBtn", "wait 1", "show"));
		}

		[Fact]
		public void J6_ShipPlacementDragRotateAutoRemovePlay()
		{
			Placement();
			// The placement scene starts with ten ship entries listed.
			Assert.Equal(10, Run("show").Split('\n').Count(l => l.StartsWith("ship Ship")));
			var field = Fields[0];
			// Turns a field cell, shifted by dx along x, into the argument that the press, drag,
			// release and tap commands take.
			Func<int, int, float, string> cell = (x, y, dx) => At(field.PointToVector(new Point(x, y)) + new Vector3(dx, 0));
			// The ship picked up here lands across columns 5 and 6 of row 5, as the next check
			// reads.
			Run("press 2.035 -0.02", "drag " + cell(5, 5, 0.375f), "release " + cell(5, 5, 0.375f));
			Assert.Equal(".....SS...", Row(Run("show"), 0, 5));
			// Rotating and then tapping the ship makes it vertical at column 5, covering rows 4
			// and 5.
			var shown = Run("click RotateBtn", "tap " + cell(5, 5, 0.375f), "show");
			Assert.Equal(".....S....", Row(shown, 0, 4));
			Assert.Equal(".....S....", Row(shown, 0, 5));
			// The drop on cell (6, 3) is refused, so row 3 stays empty and the ship is expected
			// back in place, giving four length-1 ships at the spot it came from.
			Run("press 3.91 -0.02", "drag " + cell(6, 3, 0), "release " + cell(6, 3, 0), "wait 0.5");
			shown = Run("show");
			Assert.Equal("..........", Row(shown, 0, 3));
			Assert.Equal(4, shown.Split('\n').Count(l => l.StartsWith("ship Ship1(Clone) length 1 horizontal at (3.91, -0.02)")));
			// Auto placement fills 20 cells across the ten ships, and Remove clears them all after
			// the 0.6 s wait.
			Assert.Equal(20, Grid(Run("click AutoBtn", "show"), 0).Count(c => c == 'S'));
			Assert.Equal(0, Grid(Run("wait 0.6", "click RemoveShipsBtn", "show"), 0).Count(c => c == 'S'));
			Run("click AutoBtn", "wait 0.5");
			// After a second auto placement, each ship must own a cell whose world position equals
			// the ship's own position.
			Assert.All(field.Ships, s => Assert.Contains(Cells(field), c => c.Ship == s && field.PointToVector(c.PositionP) == s.transform.position));
			Assert.Contains("TurnTxt: Your turn", Run("click PlayBtn", "show"));
			NoExceptions();
		}

		[Fact]
		public void J7_BattleHitShootsAgainMissPassesTurnSunkShipShows()
		{
			Battle();
			var enemy = Fields[1];
			// A length-1 ship is chosen so that one hit sinks it.
			var hit = Cells(enemy).First(c => c.HasShip && c.Ship.BodyLength == 1);
			// The cannon is not logged at the moment of the tap, only after the 0.5 s wait.
			Assert.DoesNotContain("Cannon fired", Run(Tap(enemy, hit.PositionP)));
			var shown = Run("wait 0.5", "show");
			Assert.Equal('X', Row(shown, 1, hit.PositionP.Y)[hit.PositionP.X]);
			Assert.Contains("Cannon fired", shown);
			Assert.Matches("ship Ship1\\(Clone\\) length 1 .* sunk", shown);
			// A hit keeps the turn, so the player's own grid has no shots yet.
			Assert.DoesNotMatch("[oX]", Grid(shown, 0));
			// A miss passes the turn: after 0.5 s the enemy's shot shows on grid 0, and the turn
			// comes back to the player.
			var miss = Cells(enemy).First(c => !c.HasShip);
			shown = Run(Tap(enemy, miss.PositionP), "wait 0.5", "show");
			Assert.Equal('o', Row(shown, 1, miss.PositionP.Y)[miss.PositionP.X]);
			Assert.Matches("[oX]", Grid(shown, 0));
			Assert.Contains("TurnTxt: Your turn", shown);
			NoExceptions();
		}

		[Fact]
		public void J8_PlayerUsesAShipAbility()
		{
			// Advanced mode opens the skills help first, and the 1.1 s wait after HelpNextBtn
			// clears it before any tap.
			Assert.Contains("panels: SkillsHelp", Battle("Easy", "Advanced") + Run("show"));
			Run("click HelpNextBtn", "wait 1.1");
			var enemy = Fields[1];
			var ship = Fields[0].Ships.First(s => s.AbilityHandler._concreteAbility is TorpedoAbility);
			var sonar = Fields[0].Ships.First(s => s.AbilityHandler._concreteAbility is SonarAbility);
			// After sonar, torpedo and then an enemy cell are tapped, no skill stays selected and
			// grid 1 is left unmarked.
			var shown = Run("tap " + At(sonar.transform.position), "tap " + At(ship.transform.position), Tap(enemy, new Point(5, 5)), "wait 0.5", "show");
			Assert.Contains("SkillTxt: No skill selected", shown);
			Assert.DoesNotMatch("[oX]", Grid(shown, 1));
			shown = Run("tap " + At(ship.transform.position), "show");
			Assert.Contains("SkillTxt: Torpedo", shown);
			var ability = All<TorpedoAbility>().Single();
			// The torpedo's row is found from its own position on the enemy field.
			var row = enemy.VectorToPoint(ability.transform.position).Y;
			shown = Run("press " + At(ability.transform.position), "release " + At(ability.transform.position), "wait 0.5", "show");
			// The row must hold misses up to the first hit and untouched cells after it, or misses
			// across the whole row, for example "ooX......." or "oooooooooo".
			Assert.Matches("^o*(X\\.*|o)$", Row(shown, 1, row));
			Assert.Contains("ability TorpedoAbility used", shown);
			Assert.Contains("SkillTxt: No skill selected", shown);
			Assert.Contains("invoking ", shown);
			NoExceptions();
		}

		[Fact]
		public void J9_WinShowsStarsSavesProgressAndNextLevel()
		{
			Menu();
			// Runs mission 1 up to the player's first turn, with auto placement and the help
			// dismissed.
			Run("click CampaignBtn", "click Mission1", "wait 1", "click AutoBtn", "click PlayBtn", "click HelpNextBtn", "wait 1.1");
			var enemy = Fields[1];
			// Every enemy ship cell is tapped in one run, so no shot misses and the turn never
			// passes.
			Run(Cells(enemy).Where(c => c.HasShip).Select(c => Tap(enemy, c.PositionP)).ToArray());
			var shown = Run("wait 0.1", "show");
			Assert.Contains("WinTxt: You win!", shown);
			Assert.Contains("panels: GameOver, WinBanner, Star1, Star2, Star3", shown);
			// A three-star win stores 3 under key "0", the zero-based key for mission 1.
			Assert.Equal(3, PlayerPrefs.GetInt("0"));
			Assert.Contains("TurnTxt: Place your ships", Run("click NextLevelBtn", "wait 1", "show"));
			Assert.Equal(2, MissionFactory.Current.ID);
			NoExceptions();
		}

		[Fact]
		public void J10_PauseContinueRestartExit()
		{
			Battle();
			var shown = Run("click PauseBtn", "show");
			Assert.Contains("panels: Pause", shown);
			Assert.Contains("PauseQuestionTxt: Exit to the main menu?", shown);
			var enemy = Fields[1];
			// The 1.1 s wait after Continue comes before the tap; the tap must then leave an 'o'
			// on grid 1 and no Prepare text.
			shown = Run("click ContinueBtn", "wait 1.1", Tap(enemy, Cells(enemy).First(c => !c.HasShip).PositionP), "show");
			Assert.DoesNotContain("panels: Pause", shown);
			Assert.DoesNotContain("Prepare", shown);
			Assert.Contains("o", Grid(shown, 1));
			// Restart brings back ship placement, and the quick game exit goes to the main menu,
			// unlike the campaign exit in J5.
			Assert.Contains("TurnTxt: Place your ships", Run("click PauseBtn", "click RestartBtn", "wait 1", "show"));
			Assert.Contains("panels: MainMenu", Run("click PauseBtn", "click ExitToMenuBtn", "wait 1", "show"));
			NoExceptions();
		}

		[Fact]
		public void J11_MapEditorPaintsTilesAndSaves()
		{
			// Loading map "1" shows tile buttons with ids 0 and 1, and row 5 starts empty.
			var shown = Run("load MapEditor", "wait 0.1", "type MapNameInput 1", "click LoadMapBtn", "show");
			Assert.Contains("TileIdTxt: 0", shown);
			Assert.Contains("TileIdTxt: 1", shown);
			Assert.Equal("..........", Row(shown, 0, 5));
			var field = Fields[0];
			// The second tile button is chosen and the drag paints columns 0 to 2 of row 5; the
			// first tile button is then clicked before the grid is read.
			shown = Run("click Tile(Clone) 2", "press " + At(field.PointToVector(new Point(0, 5))), "drag " + At(field.PointToVector(new Point(1, 5))),
				"drag " + At(field.PointToVector(new Point(2, 5))), "release " + At(field.PointToVector(new Point(2, 5))), "click Tile(Clone)", "show");
			Assert.Equal("###.......", Row(shown, 0, 5));
			Run("type MapNameInput painted", "click SaveMapBtn");
			var config = new JSONHelper<FieldConfig>().ParseFrom("Fields/painted");
			// Tiles is indexed [row, column]: row 5 reads 1, 1, 1 for the painted columns and 0
			// for column 3.
			Assert.Equal(new short[] { 1, 1, 1, 0 }, Enumerable.Range(0, 4).Select(x => config.Tiles[5, x]).ToArray());
			Assert.Equal(1, config.Grid[5, 0]);
			NoExceptions();
		}

		[Fact]
		public void J12_RatePromptEveryThirdTime()
		{
			// A stored count of 2 reaches 3 on this launch, which is expected to bring up the rate
			// prompt.
			PlayerPrefs.SetInt("Rate", 2);
			Menu();
			var shown = Run("click CoinBtn", "wait 0.1", "key Escape", "show");
			Assert.Contains("RateQuestionTxt: Do you like the game? Please rate it!", shown);
			// Yes opens the store page and records "yes" under Rated, and the count stays at 3
			// after No closes the panel.
			Assert.Contains("OpenURL: market://details?id=", Run("click RateYesBtn"));
			Assert.Equal("yes", PlayerPrefs.GetString("Rated"));
			Assert.DoesNotContain("RatePanel", Run("click RateNoBtn", "show"));
			Assert.Equal(3, PlayerPrefs.GetInt("Rate"));
		}

		[Fact]
		public void J13_CrossPromotionFromThePromoServer()
		{
			using (var promo = new PromoProcess())
			{
				// The promo client must point at the local server before the menu loads, since the
				// push panel is expected as soon as the menu is up.
				Crosspromo.Main.ServerURL = promo.Url;
				var shown = Menu() + Run("wait 0.1", "show");
				Assert.Contains("PushAppNameTxt: Sample Puzzle", shown);
				Assert.Contains("PushPromoTxt: New levels are out!", shown);
				// Showing the push once stores 1 under Count1.
				Assert.Equal(1, PlayerPrefs.GetInt("Count1"));
				Assert.Contains("OpenURL: https://example.com/apps/puzzle", Run("click PushOpenBtn"));
				shown = Run("click CoinBtn", "wait 0.2", "show");
				Assert.Contains("AppNameTxt: Sample Puzzle", shown);
				Assert.Contains("AppNameTxt: Sample Farm", shown);
				// The list is expected to leave out the game's own entry, so the side table holds
				// two apps and the main table one.
				Assert.DoesNotContain("Sample Naval Game", shown);
				Assert.Equal(2, Obj("SideAppsTable").transform.childCount);
				Assert.Equal(1, Obj("AppsTable").transform.childCount);
				Assert.Contains("OpenURL: https://example.com/apps/puzzle", Run("click BannerBtn"));
				Assert.Contains("OpenURL: https://example.com/apps/", Run("click AppOpenBtn"));
				shown = Run("click TwitterBtn", "show");
				Assert.Contains("OpenURL: https://example.com/twitter", shown);
				Assert.DoesNotContain("CrossLinksHorizontal", shown);
				// Each push show, push click and cross-promo click must reach the server's log.
				Assert.True(promo.Logged("ReportType=PushShow"));
				Assert.True(promo.Logged("ReportType=PushTransition"));
				Assert.True(promo.Logged("ReportType=CrosspromoTransition"));
			}
			NoExceptions();
		}

		[Fact]
		public void J14_AdsBannerInGameHiddenOnPauseEscapeClosesAnAdFirst()
		{
			using (var promo = new PromoProcess())
			{
				Crosspromo.Main.ServerURL = promo.Url;
				Menu();
				// With the push panel open, Escape closes it rather than opening the quit dialog,
				// and only the second Escape opens the dialog.
				var shown = Run("wait 0.1", "key Escape", "wait 0.5", "show");
				Assert.DoesNotContain("PushPanel", shown);
				Assert.DoesNotContain("QuitDialog", shown);
				Assert.Contains("QuitDialog", Run("key Escape", "show"));
				Run("click QuitNoBtn");
				// Turning the push panel on by hand and closing it with its button must leave
				// Escape free to open the quit dialog.
				Obj("PushPanel").SetActive(true);
				Assert.Contains("QuitDialog", Run("click PushCloseBtn", "key Escape", "show"));
			}
			// The ad with id 16 is shown during placement and hidden when the game is paused.
			Assert.Contains("Ad show 16", Placement());
			Assert.Contains("Ad hide 16", Run("click PauseBtn"));
		}

		[Fact]
		public void J15_LabelsInRussian()
		{
			Application.systemLanguage = SystemLanguage.Belarusian;
			var shown = Menu() + Run("show", "click FastGameBtn", "show");
			Assert.Contains("FastGameTxt: Быстрая игра", shown);
			Assert.Contains("EasyTxt: Легко", shown);
			Assert.Contains("AdvancedTxt: Расширенная", shown);
			shown = Run("click ClassicBtn", "wait 1", "show");
			Assert.Contains("AutoTxt: Авто", shown);
			Assert.Contains("TurnTxt: Расставьте корабли", shown);
		}

		[Fact]
		public void J16_TasksFromAnyThreadRunOnTheMainLoopOnePerFixedUpdate()
		{
			Placement();
			int done = 0, result = 0;
			var thread = new Thread(() =>
			{
				// The three tasks are queued from a separate thread that has finished before the
				// game runs again.
				MainThreadExecuter.AddTask(new global::Task(() => done++));
				MainThreadExecuter.AddTask(new Task<int>(n => done += n, 1));
				MainThreadExecuter.AddTask(new Task<int, int>(n => n * 2, 21, r => { result = r; done++; }));
			});
			thread.Start();
			thread.Join();
			// The 0.02 s wait lets exactly one task run (done becomes 1), and the further 0.04 s
			// runs the other two: done goes 1, 2, 3 and result is 21 * 2 = 42.
			Run("wait 0.02");
			Assert.Equal(1, done);
			Run("wait 0.04");
			Assert.Equal(3, done);
			Assert.Equal(42, result);
		}
	}
}
