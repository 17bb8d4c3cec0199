// Cross-promotion rules: when a push campaign may show, how the XML pages are read, and the view
// when no promo server answers.
using System;
using System.Linq;
using System.Xml;
using Crosspromo;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The push campaign test works on PlayerPrefs alone, through the Count and ShowTime keys of
	/// the campaign id. The parser test feeds one hand-written XML document to all three parsers.
	/// The last test opens the cross-links from the main menu with the fixture's server address on
	/// a port nothing listens on.
	/// </summary>
	public class CrosspromoTests : GameTest
	{
		[Fact]
		public void PushCampaignShowsUpToItsCountOnceTwoDaysHavePassed()
		{
			var campaign = new PushCampaign();
			campaign.PushCampaignId = "7";
			campaign.ShowCount = 2;
			// The first check passes and stores a count of 1 under Count7; an immediate second
			// check fails.
			Assert.True(campaign.isPassibleToShow());
			Assert.Equal(1, PlayerPrefs.GetInt("Count7"));
			Assert.False(campaign.isPassibleToShow());
			// ShowTime7 is rewound by hand: 1.5 days back still fails, 2.5 days back passes and
			// raises the count to 2.
			PlayerPrefs.SetString("ShowTime7", DateTime.Now.AddDays(-1.5).ToString());
			Assert.False(campaign.isPassibleToShow());
			PlayerPrefs.SetString("ShowTime7", DateTime.Now.AddDays(-2.5).ToString());
			Assert.True(campaign.isPassibleToShow());
			Assert.Equal(2, PlayerPrefs.GetInt("Count7"));
			// With the count at its ShowCount of 2, even nine days back fails and the count stays
			// 2.
			PlayerPrefs.SetString("ShowTime7", DateTime.Now.AddDays(-9).ToString());
			Assert.False(campaign.isPassibleToShow());
			Assert.Equal(2, PlayerPrefs.GetInt("Count7"));
		}

		[Fact]
		public void XmlParserReadsTheItemsOfTheRootAfterTheDeclaration()
		{
			var xml = new XmlDocument();
			xml.LoadXml("<?xml version=\"1.0\"?><R>"
				+ "<I><Id>4</Id><AppName>A</AppName><BundleName>a.b</BundleName><PromoText>P</PromoText><ButtonText>B</ButtonText>"
				+ "<ButtonURL>http://u/1</ButtonURL><ImageURL>http://i/1</ImageURL><ShowCount>3</ShowCount></I>"
				+ "<I><Id>5</Id><AppName>C</AppName><BundleName>c.d</BundleName><PromoText>Q</PromoText><ButtonText>D</ButtonText>"
				+ "<ButtonURL>http://u/2</ButtonURL><ImageURL>http://i/2</ImageURL><ShowCount>1</ShowCount></I></R>");
			var links = XMLParser.ParseCrossLinksXML(xml);
			// Both items are read in document order, so index 0 is Id 4 and index 1 is Id 5.
			Assert.Equal("A c.d Q D http://u/2 http://i/1", string.Join(" ", links[0].AppName, links[1].BundleName, links[1].PromoText,
				links[1].ButtonText, links[1].ButtonURL, links[0].ImageURL));
			var pushes = XMLParser.ParsePushCampaignXML(xml);
			Assert.Equal(new[] { "4:3", "5:1" }, pushes.Select(p => p.PushCampaignId + ":" + p.ShowCount));
			// The banner here takes the second item's URLs.
			var banner = XMLParser.ParseBannerXML(xml);
			Assert.Equal("http://u/2 http://i/2", banner.ButtonURL + " " + banner.ImageURL);
		}

		[Fact]
		public void NoServerGivesTheNoConnectionView()
		{
			// With no server answering, the NoConnection view shows instead of the loading one and
			// no push panel opens; closing returns to the main menu.
			var shown = Menu() + Run("click CoinBtn", "wait 0.2", "show");
			Assert.Contains("CrossLinksHorizontal, NoConnection", shown);
			Assert.DoesNotContain("CrossLinksLoading", shown);
			Assert.DoesNotContain("PushPanel", shown);
			Assert.Contains("panels: MainMenu", Run("click CrossLinksCloseBtn", "show"));
		}
	}
}
