/*
 * Runs the cross-promotion window. On Start it shows a loading spinner, subscribes to two XML
 * downloaders and starts both downloads. When the app list arrives, it builds one
 * CrossLinksAppPanel per entry under AppsContainer. If the list download fails, the spinner is
 * replaced by a no-connection message. When the banner XML arrives, its image and link are passed
 * to the BannerPanel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Crosspromo {
	public class CrossLinks : MonoBehaviour {

		public List <CrossLink> CurrentCrossLinks;
		public CrossLinksXMLDownloader crossLinksXMLDownloader;
		public BannerXMLDownloader bannerXMLDownloader;

		public Banner CurrentBanner;
		public GameObject AppsContainer;
		public GameObject AppPanel;
		public GameObject BannerPanel;
		public GameObject LoadingAnimation;
		public GameObject NoConnection;

		void Start () {
			LoadingAnimation.SetActive (true);
			NoConnection.SetActive (false);
			// The handlers are attached before the downloads start, so a result raised during the
			// download call is still received.
			crossLinksXMLDownloader.OnCrossLinksXMLDownloaded += OnCrossLinksXMLLoaded;
			crossLinksXMLDownloader.OnCrossLinksXmlDownloadFailed += OnCrossLinksXmlDownloadFailed;
			bannerXMLDownloader.OnBannerXMLDownloaded += OnBannerXMLLoaded;
			crossLinksXMLDownloader.DownloadCrossLinksXml();
			bannerXMLDownloader.DownloadBannerXml();
		}

		void OnCrossLinksXMLLoaded(System.Xml.XmlDocument ResultXML){
			Debugger.Log("Загружен CrossLinks XML:" + ResultXML.InnerXml);
			LoadingAnimation.SetActive (false);
			CurrentCrossLinks = XMLParser.ParseCrossLinksXML (ResultXML);
			foreach (CrossLink link in CurrentCrossLinks) {
				GameObject AddedApp = Instantiate(AppPanel);
				// Passing false keeps the prefab's local layout values instead of preserving its
				// world position under the new parent.
				AddedApp.transform.SetParent (AppsContainer.transform, false);
				AddedApp.GetComponent<CrossLinksAppPanel> ().SetAppName (link.AppName);
				AddedApp.GetComponent<CrossLinksAppPanel> ().SetBundleName (link.BundleName);
				AddedApp.GetComponent<CrossLinksAppPanel> ().SetAppPromoText (link.PromoText);
				AddedApp.GetComponent<CrossLinksAppPanel> ().SetAppIcon (link.ImageURL);
				AddedApp.GetComponent<CrossLinksAppPanel> ().SetButtonURL (link.ButtonURL);
			}
			// Unsubscribing after the first result stops a later download event from adding a
			// second set of panels.
			crossLinksXMLDownloader.OnCrossLinksXMLDownloaded -= OnCrossLinksXMLLoaded;
			// Only the object named CrossLinksHorizontal moves its first two panels into the side
			// table.
			if (gameObject.name == "CrossLinksHorizontal") {
				gameObject.GetComponent<HorizontalLayoutHack> ().MoveTwoAppsToSideTable ();
			}
		}

		void OnBannerXMLLoaded (System.Xml.XmlDocument ResultXML){
			Debugger.Log("Загружен Banner XML:" + ResultXML.InnerXml);
			bannerXMLDownloader.OnBannerXMLDownloaded -= OnBannerXMLLoaded;
			CurrentBanner = XMLParser.ParseBannerXML (ResultXML);
			BannerPanel.GetComponent<BannerPanel> ().SetBannerImage (CurrentBanner.ImageURL);
			BannerPanel.GetComponent<BannerPanel> ().SetButtonURL (CurrentBanner.ButtonURL);
		}

		/// <summary>
		/// This handler is never unsubscribed, so every later failure hides the spinner and shows
		/// the message again.
		/// </summary>
		void OnCrossLinksXmlDownloadFailed(){			
			LoadingAnimation.SetActive (false);
			NoConnection.SetActive (true);
		}

		public void ClosePanel (){
			gameObject.SetActive (false);
		}

		public void pushTwitterButton () {
			// The window is hidden first, then the link stored in Main by Initialise is opened.
			gameObject.SetActive (false);
			Application.OpenURL (Main.twitterLink);
		}

		public void pushFacebookButton () {
			gameObject.SetActive (false);
			Application.OpenURL (Main.facebookLink);
		}
	}
}
