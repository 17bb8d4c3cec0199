// The start's MainScene: the menu panels under PanelHolder (main menu, quick game, campaign with
// its 50 mission buttons, settings, game type, waiting), PrecacheManager with its quit dialog and
// rate prompt, the menu labels, the cross-promotion objects and the ButtonController.
using System.Collections.Generic;
using Crosspromo;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	public static class MainSceneBuilder
	{
		const string BundleId = "com.example.navalgame";

		/// <summary>
		/// Build wires the scene in dependency order: the camera, the precache manager and each
		/// panel are created before any button binds one of their methods, because turning an
		/// instance method into a listener throws when the instance is still null. The panels made
		/// with Kit.Panel&lt;T&gt; all start hidden. Which panel shows first is left to PanelHolder
		/// through onSceneStartPanel.
		/// </summary>
		public static void Build()
		{
			var camera = Kit.Camera();
			var canvas = Kit.Obj("Canvas");
			var holder = Kit.Obj("PanelHolder", canvas).AddComponent<PanelHolder>();
			var menu = Kit.Panel<MainMenuPanel>("MainMenu", holder.gameObject, Panels.MainMenu);
			var mode = Kit.Panel<GameModeSelectionPanel>("GameModeChoosing", holder.gameObject, Panels.GameModeChoosing);
			var missions = Kit.Panel<MissionPanel>("MissionChoosing", holder.gameObject, Panels.MissionChoosing);
			var settings = Kit.Panel<SettingsPanel>("MenuSettings", holder.gameObject, Panels.MenuSettings);
			var waiting = Kit.Panel<WaitingPanel>("WaitingForOponent", holder.gameObject, Panels.WaitingForOponent);
			var gameType = Kit.Panel<GameTypeSelectionPanel>("QPlaze", holder.gameObject, Panels.QPlaze);
			// The holder learns only these six Panel behaviours; the quit dialog, rate prompt and
			// cross-promotion panels stay outside it.
			holder.panels = new Panel[] { menu, mode, missions, settings, waiting, gameType };
			holder.onSceneStartPanel = Panels.MainMenu;
			var texts = Kit.Obj("MenuSceneLocalisation").AddComponent<MenuSceneLocalisation>();
			// Created here, before the menu's exit button and the quit dialog bind exitBtn_Click
			// and exitBtn_No_Click; its other fields are filled at the end of Build.
			var precache = Kit.Obj("PrecacheManager").AddComponent<PrecacheManager>();

			texts.FGame = Kit.Label(Kit.Button("FastGameBtn", menu.gameObject, menu.FastGameButton_Click), "FastGameTxt");
			texts.CGame = Kit.Label(Kit.Button("CampaignBtn", menu.gameObject, menu.CampaginButton_Click), "CampaignTxt");
			Kit.Button("SettingsBtn", menu.gameObject, menu.SettingsButton_Click);
			// No script opens the game-type and waiting panels; these buttons do, through the holder.
			Kit.Button("GameTypeBtn", menu.gameObject, () => PanelHolder.Set(Panels.QPlaze));
			Kit.Button("ExitBtn", menu.gameObject, precache.exitBtn_Click);

			// Difficulty buttons in Easy, Normal, Hard order, each an Image with a child Text.
			mode.buttonBackground = new List<Image>();
			mode.buttonText = new List<Text>();
			foreach (var difficulty in new[] { "Easy", "Normal", "Hard" })
			{
				// The button gets no listener at first because the listener needs the Image that
				// Kit.Button adds. Each pass declares a new image local, so each closure hands
				// DifficultyButton_Click its own button's background.
				var button = Kit.Button(difficulty + "Btn", mode.gameObject, null);
				var image = button.GetComponent<Image>();
				button.onClick.AddListener(() => mode.DifficultyButton_Click(image));
				mode.buttonBackground.Add(image);
				mode.buttonText.Add(Kit.Label(button, difficulty + "Txt"));
			}
			mode.blackNWhite = Shader.Find("Grayscale");
			// Indices 0..2 follow the Easy, Normal, Hard loop above; reordering that array
			// reorders these labels too.
			texts.Ez = mode.buttonText[0];
			texts.Norm = mode.buttonText[1];
			texts.Hard = mode.buttonText[2];
			texts.ClGame = Kit.Label(Kit.Button("ClassicBtn", mode.gameObject, mode.ClassicButton_Click), "ClassicTxt");
			texts.AGame = Kit.Label(Kit.Button("AdvancedBtn", mode.gameObject, mode.AdvancedButton_Click), "AdvancedTxt");
			mode.Loading = Kit.Panel("ModeLoading", mode.gameObject);
			// Each back button calls holder.ShowPrevious, so it leaves for whichever panel the
			// holder recorded as previous.
			Kit.Button("ModeBackBtn", mode.gameObject, holder.ShowPrevious);

			// Buttons are added in number order, so the child index under the missions panel is
			// the mission number minus one, for example Mission7 at index 6; the loading panel and
			// back button come after all 50.
			for (int i = 1; i <= 50; i++)
				MissionButton(i, missions);
			missions.Loading = Kit.Panel("MissionLoading", missions.gameObject);
			Kit.Button("MissionBackBtn", missions.gameObject, holder.ShowPrevious);

			var settingsBtn = settings.gameObject.AddComponent<SettingsBtn>();
			// Each overlay is a hidden Kit.Panel child of its button, and `show` lists it only
			// once it is made active.
			settingsBtn.sound = Kit.Panel("SoundOffOverlay", Kit.Button("SoundBtn", settings.gameObject, settingsBtn.soundBtn).gameObject);
			settingsBtn.vibro = Kit.Panel("VibroOffOverlay", Kit.Button("VibroBtn", settings.gameObject, settingsBtn.vibroBtn).gameObject);
			Kit.Button("SettingsBackBtn", settings.gameObject, holder.ShowPrevious);

			Kit.Button("WaitingCancelBtn", waiting.gameObject, waiting.CancelBtn_Click);

			Kit.Button("TypeCampaignBtn", gameType.gameObject, gameType.CampaignButton_Click);
			Kit.Button("TypeClassicBtn", gameType.gameObject, gameType.ClassicButton_Click);
			Kit.Button("TypeOnlineBtn", gameType.gameObject, () => PanelHolder.Set(Panels.WaitingForOponent));
			Kit.Button("TypeBackBtn", gameType.gameObject, holder.ShowPrevious);

			// A hidden panel parented directly to the canvas, not to the holder; only
			// precache.quitGame refers to it.
			var quit = Kit.Panel("QuitDialog", canvas);
			texts.QLeaveGame = Kit.Text("QuitQuestionTxt", quit);
			texts.Yes = Kit.Label(Kit.Button("QuitYesBtn", quit, menu.ExitGameButton_Click), "QuitYesTxt");
			texts.No = Kit.Label(Kit.Button("QuitNoBtn", quit, precache.exitBtnNo_Click), "QuitNoTxt");

			// The RateGame object is active, but its RatePanel and everything under it start
			// hidden.
			var rate = Kit.Obj("RateGame", canvas).AddComponent<RateGamePlusLocalisation>();
			rate.RateGamePanel = Kit.Panel("RatePanel", rate.gameObject);
			rate.rategamePlox = Kit.Text("RateQuestionTxt", rate.RateGamePanel);
			rate.btnYes = Kit.Label(Kit.Button("RateYesBtn", rate.RateGamePanel, rate.YesButton), "RateYesTxt");
			rate.btnNo = Kit.Label(Kit.Button("RateNoBtn", rate.RateGamePanel, rate.NoButton), "RateNoTxt");

			precache.quitGame = quit;
			precache.mainMenu = menu.gameObject;
			precache.prevMethod = menu;
			precache.rate = rate;
			// BuildCrosspromo returns the horizontal cross-links panel, which serves as the games
			// panel.
			precache.gamesPanel = BuildCrosspromo(camera, rate);
			precache.buttonController = Kit.Obj("ButtonController").AddComponent<ButtonController>();
		}

		/// <summary>
		/// A mission button in the child order MissionStars reads: 0 the number, 1..3 the filled
		/// (current), half-filled (passed) and empty (locked) cells, 4 the stars: left, centre and
		/// right (each: earned, not earned) and the big star.
		/// </summary>
		static void MissionButton(int number, MissionPanel missions)
		{
			var m = "M" + number;
			var button = Kit.Button("Mission" + number, missions.gameObject, null);
			var go = button.gameObject;
			// The closure captures go, so Mission_Click receives the clicked button's own object.
			button.onClick.AddListener(() => missions.Mission_Click(go));
			// This number Text is child 0. The three state panels below are children 1..3, and the
			// stars object is child 4.
			Kit.Text("Mission" + number + "Txt", go, number.ToString());
			Kit.Panel(m + "Current", go);
			Kit.Panel(m + "Passed", go);
			Kit.Panel(m + "Locked", go);
			var stars = Kit.Obj(m + "Stars", go);
			for (int s = 1; s <= 3; s++)
			{
				var star = Kit.Obj(m + "StarSlot" + s, stars);
				Kit.Panel(m + "Star" + s, star);
				// Both views of a slot start hidden, the earned one as a panel and the not-earned
				// one as an inactive object. The big star also starts inactive.
				Kit.Obj(m + "NoStar" + s, star, false);
			}
			Kit.Obj(m + "BigStar", stars, false);
			// MissionStars is added last, after all the children it reads by index exist.
			go.AddComponent<MissionStars>();
		}

		/// <summary>The cross-promotion objects; returns the horizontal cross-links panel (the games panel).</summary>
		static GameObject BuildCrosspromo(Camera camera, RateGamePlusLocalisation rate)
		{
			// The same bundle id goes to both the Android and iOS fields.
			var init = Kit.Obj("CrosspromoInitialise").AddComponent<Initialise>();
			init.crossPromoEnabled = true;
			init.debugOn = true;
			init.androidBundleId = BundleId;
			init.iosBundleId = BundleId;
			init.facebookButton = true;
			init.facebookLink = "https://example.com/facebook";
			init.twitterButton = true;
			init.twitterLink = "https://example.com/twitter";

			var promo = Kit.Obj("CrosspromoCanvas");
			promo.AddComponent<CanvasScaler>();
			promo.AddComponent<CrosspromoCanvas>();

			// The app panel gets its icon, texts and open button, then Kit.Template turns it into
			// a prefab. Both cross-links panels share it as their AppPanel.
			var app = Kit.Obj("AppPanel").AddComponent<CrossLinksAppPanel>();
			app.AppIcon = Kit.Image("AppIcon", app.gameObject).gameObject;
			app.AppName = Kit.Text("AppNameTxt", app.gameObject).gameObject;
			app.AppPromoText = Kit.Text("AppPromoTxt", app.gameObject).gameObject;
			Kit.Button("AppOpenBtn", app.gameObject, app.OpenLink);
			Kit.Template(app);

			var container = Kit.Obj("CrosslinksContainer", promo).AddComponent<CrosslinksContainer>();
			// The suffix keeps child names distinct between the two panels, for example AppsTable
			// and AppsTableV.
			container.CrossLinksHorizontal = CrossLinksPanel("CrossLinksHorizontal", "", container.gameObject, app.gameObject);
			container.CrossLinksVertical = CrossLinksPanel("CrossLinksVertical", "V", container.gameObject, app.gameObject);
			var hack = container.CrossLinksHorizontal.AddComponent<HorizontalLayoutHack>();
			// This reads the CrossLinks component that CrossLinksPanel added, so it depends on
			// that call having set AppsContainer.
			hack.CommonAppsTable = container.CrossLinksHorizontal.GetComponent<CrossLinks>().AppsContainer;
			hack.SideAppsTable = Kit.Obj("SideAppsTable", container.CrossLinksHorizontal);

			var pushes = Kit.Obj("PushCampaigns", promo).AddComponent<PushCampaigns>();
			pushes.pushCampaignsXMLDownloader = pushes.gameObject.AddComponent<PushCampaignsXMLDownloader>();
			pushes.pushPanel = Kit.Panel("PushPanel", promo);
			// The push panel is a hidden Kit.Panel with a RectTransform added to it.
			pushes.pushPanel.AddComponent<RectTransform>();
			var push = pushes.pushPanelScript = pushes.pushPanel.AddComponent<PushPanel>();
			push.AppIcon = Kit.Image("PushAppIcon", pushes.pushPanel).gameObject;
			push.AppName = Kit.Text("PushAppNameTxt", pushes.pushPanel).gameObject;
			push.AppPromoText = Kit.Text("PushPromoTxt", pushes.pushPanel).gameObject;
			push.ButtonText = Kit.Label(Kit.Button("PushOpenBtn", pushes.pushPanel, push.OpenLink), "PushButtonTxt").gameObject;
			Kit.Button("PushCloseBtn", pushes.pushPanel, push.CloseWindow);
			// The push panel shares the rate component that precache.rate also receives.
			push.rate = rate;

			// The listener is added only after Coin exists, since OpenCrosslinksPanel needs that
			// instance.
			var coinButton = Kit.Button("CoinBtn", promo, null);
			coinButton.gameObject.AddComponent<Animator>();
			var coin = coinButton.gameObject.AddComponent<Coin>();
			coin.MainCamera = camera;
			coinButton.onClick.AddListener(coin.OpenCrosslinksPanel);
			return container.CrossLinksHorizontal;
		}

		/// <summary>A hidden cross-links panel with its downloaders, apps table, banner, loading and no-connection views and buttons.</summary>
		static GameObject CrossLinksPanel(string name, string suffix, GameObject parent, GameObject appTemplate)
		{
			// Kit.Panel makes the object hidden, so both cross-links panels and all their views
			// start out of sight.
			var go = Kit.Panel(name, parent);
			var links = go.AddComponent<CrossLinks>();
			links.crossLinksXMLDownloader = go.AddComponent<CrossLinksXMLDownloader>();
			links.bannerXMLDownloader = go.AddComponent<BannerXMLDownloader>();
			links.AppPanel = appTemplate;
			links.AppsContainer = Kit.Obj("AppsTable" + suffix, go);
			// As with the coin, the banner's listener waits until BannerPanel has been added.
			var banner = Kit.Button("BannerBtn" + suffix, go, null);
			var bannerPanel = banner.gameObject.AddComponent<BannerPanel>();
			banner.onClick.AddListener(bannerPanel.OpenLink);
			links.BannerPanel = banner.gameObject;
			// The loading view is hidden, while its two circles are active children that show with
			// it.
			var loading = Kit.Panel("CrossLinksLoading" + suffix, go).AddComponent<LoadingAnimation>();
			loading.OuterCircle = Kit.Obj("OuterCircle" + suffix, loading.gameObject);
			loading.InnerCircle = Kit.Obj("InnerCircle" + suffix, loading.gameObject);
			links.LoadingAnimation = loading.gameObject;
			links.NoConnection = Kit.Panel("NoConnection" + suffix, go);
			Kit.Button("CrossLinksCloseBtn" + suffix, go, links.ClosePanel);
			var bar = Kit.Obj("ButtonsBar" + suffix, go).AddComponent<ButtonsBar>();
			// The social buttons sit under the ButtonsBar object but call back into this panel's
			// CrossLinks.
			bar.twitterButton = Kit.Button("TwitterBtn" + suffix, bar.gameObject, links.pushTwitterButton).gameObject;
			bar.facebookButton = Kit.Button("FacebookBtn" + suffix, bar.gameObject, links.pushFacebookButton).gameObject;
			return go;
		}
	}
}
