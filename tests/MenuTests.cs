// The menus' rules: panel switching, mission progress marks, the rate prompt's count,
// localisation, tile ids and the field file format.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	public class MenuTests : GameTest
	{
		static string Active<T>() where T : Component
		{
			// Joins the names of the T components that All finds, with spaces; an empty string
			// means none was found.
			return string.Join(" ", All<T>().Select(c => c.name));
		}

		[Fact]
		public void PanelHolderShowsOnePanelAtATime()
		{
			Menu();
			PanelHolder.Set(Panels.MenuSettings);
			Assert.IsType<SettingsPanel>(PanelHolder.Current);
			Assert.Equal("MenuSettings", Active<Panel>());
			// Going back from settings returns to the main menu, but from WaitingForOponent the
			// same panel stays.
			All<PanelHolder>().Single().ShowPrevious();
			Assert.Equal("MainMenu", Active<Panel>());
			PanelHolder.Set(Panels.WaitingForOponent);
			All<PanelHolder>().Single().ShowPrevious();
			Assert.Equal("WaitingForOponent", Active<Panel>());
			PanelHolder.Set(Panels.Pause);
			// Pause is expected to leave no current panel and no panel component to find.
			Assert.Null(PanelHolder.Current);
			Assert.Equal("", Active<Panel>());
		}

		[Fact]
		public void MissionButtonsShowStarsCurrentAndLocked()
		{
			PlayerPrefs.SetInt("0", 1);
			PlayerPrefs.SetInt("1", 2);
			PlayerPrefs.SetInt("2", 3);
			Menu();
			Run("click CampaignBtn", "wait 0.1");
			// Collects the leaf markers under a mission button, skipping text, and strips the
			// mission prefix: for mission 1, "M1Passed" drops two characters and becomes "Passed".
			Func<int, string> shown = n => string.Join(" ", Obj("Mission" + n).GetComponentsInChildren<Transform>()
				.Where(t => t.childCount == 0 && t.GetComponent<Text>() == null).Select(t => t.name.Substring(n.ToString().Length + 1)));
			Assert.Equal("Passed Star1 NoStar2 NoStar3", shown(1));
			Assert.Equal("Passed Star1 Star2 NoStar3", shown(2));
			Assert.Equal("Passed Star1 Star2 Star3", shown(3));
			// Mission 4 is the first without progress, so it shows as current, and mission 5 is
			// locked.
			Assert.Equal("Current BigStar", shown(4));
			Assert.Equal("Locked", shown(5));
		}

		[Fact]
		public void RatePromptCountsOncePerLaunchAndShowsEveryThirdUnlessRated()
		{
			PlayerPrefs.SetInt("Rate", 1);
			Menu();
			All<RateGamePlusLocalisation>().Single().startScript();
			// A second startScript in the same launch must not count again, so the count goes only
			// from 1 to 2.
			All<RateGamePlusLocalisation>().Single().startScript();
			Assert.Equal(2, PlayerPrefs.GetInt("Rate"));
			Assert.False(Obj("RatePanel").activeSelf);
			// Clearing onetimeCheck lets the next launch count, from 2 to 3, and that third count
			// shows the panel.
			RateGamePlusLocalisation.onetimeCheck = true;
			Menu();
			All<RateGamePlusLocalisation>().Single().startScript();
			Assert.True(Obj("RatePanel").activeSelf);
			PlayerPrefs.SetInt("Rate", 5);
			// Once Rated is "yes", the count still rises from 5 to 6 but the panel stays hidden.
			PlayerPrefs.SetString("Rated", "yes");
			RateGamePlusLocalisation.onetimeCheck = true;
			Menu();
			All<RateGamePlusLocalisation>().Single().startScript();
			Assert.Equal(6, PlayerPrefs.GetInt("Rate"));
			Assert.False(Obj("RatePanel").activeSelf);
		}

		[Fact]
		public void LocalisationIsRussianForRussianUkrainianAndBelarusianElseEnglish()
		{
			Application.systemLanguage = SystemLanguage.German;
			Assert.Equal("Play", Localisation.GetString("Play"));
			Application.systemLanguage = SystemLanguage.Russian;
			Assert.Equal("Играть", Localisation.GetString("Play"));
			Application.systemLanguage = SystemLanguage.Ukrainian;
			Assert.Equal("Ход противника", Localisation.GetString("CompTurn"));
			// A key with no entry is returned as it is.
			Assert.Equal("NoSuchKey", Localisation.GetString("NoSuchKey"));
		}

		[Fact]
		public void TilesDataGivesNewIdsAboveTheHighestAndFallsBackToTheFirstTile()
		{
			Placement();
			var data = Level.TilesData;
			data.tiles[0].id = 5;
			// The new tile takes the id above the highest, 5 + 1 = 6, and an unknown id such as 42
			// falls back to the first tile.
			data.AddTile();
			Assert.Equal(6, data.tiles[2].id);
			Assert.Same(data.tiles[1], data.GetById(1));
			Assert.Same(data.tiles[0], data.GetById(42));
			// With two tiles now holding id 1, the later one in the list is expected from GetById.
			data.tiles[2].id = 1;
			Assert.Same(data.tiles[2], data.GetById(1));
			data.Sort();
			// Sorting is expected to leave ids 0, 1, 2, not just reorder the old ids 5, 1, 1.
			Assert.Equal(new[] { 0, 1, 2 }, data.tiles.Select(t => t.id));
		}

		[Fact]
		public void JsonHelperSavesAFieldInTheDataFilesFormatAndReadsItBack()
		{
			var helper = new JSONHelper<FieldConfig>();
			var config = helper.ParseFrom("Fields/3");
			helper.Save(config, "Fields/copy");
			var file = Path.Combine(Data, "Resources", "Fields");
			// Saving must reproduce the data file's text, apart from leading and trailing
			// whitespace, and the grid and tiles must read back unchanged.
			Assert.Equal(File.ReadAllText(Path.Combine(file, "3.txt")).Trim(), File.ReadAllText(Path.Combine(file, "copy.txt")).Trim());
			var back = helper.ParseFrom("Fields/copy");
			Assert.Equal(config.Grid, back.Grid);
			Assert.Equal(config.Tiles, back.Tiles);
		}
	}
}
