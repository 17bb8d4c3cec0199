/*
 * Decides whether a push campaign may be shown, and shows at most one per launch. PushCampaign
 * keeps per-campaign show counts and last-show times in PlayerPrefs, under keys built from its id.
 * PushCampaigns downloads the XML, asks each campaign in order, and fills the PushPanel from the
 * first that agrees. A true result from isPassibleToShow has already recorded the show.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Crosspromo {
#region Model
	public class PushCampaign
	{
		public string PushCampaignId;
		public string AppName;
		public string PromoText;
		public string ButtonText;
		public string ButtonURL;
		public string ImageURL;
		public int ShowCount;

		private const string  ShowCountPrefix = "Count";
		private const string ShowTimePrefix = "ShowTime";

		private void markAsShowed(){
			int showCount = PlayerPrefs.GetInt(ShowCountPrefix + PushCampaignId);
			showCount = showCount + 1;
			PlayerPrefs.SetInt(ShowCountPrefix + PushCampaignId,showCount);
			PlayerPrefs.SetString(ShowTimePrefix + PushCampaignId,System.DateTime.Now.ToString());
			Debug.Log("Сохраняю что кампания " + AppName + " была показана " + showCount + " раз");
		}

		public bool isPassibleToShow(){
			bool result = false;
			// The single & evaluates IsTimeToShow even when the count is used up. Example:
			// ShowCount 3, stored count 1, last show 3.5 days ago returns true and stores count 2
			// with the current time.
			if (PlayerPrefs.GetInt(ShowCountPrefix+PushCampaignId,0) < ShowCount & IsTimeToShow()){
				result = true;
				markAsShowed();
			}
			return result;
		}

		private bool IsTimeToShow(){
			bool result = false;
			if(PlayerPrefs.GetString(ShowTimePrefix + PushCampaignId) == string.Empty){
				result = true;
			}
			else {
				System.TimeSpan interval = System.DateTime.Now - System.DateTime.Parse(PlayerPrefs.GetString(ShowTimePrefix + PushCampaignId));
				// Whole days are floored, so "more than one" means at least two full days. For
				// example, 1.9 days floors to 1 and blocks the show.
				int daysInInterval = Mathf.FloorToInt((float)interval.TotalDays);
				if (daysInInterval > 1){
					result = true;
				} else {
					Debugger.Log("Кампания " + AppName + " не будет показана в этот раз");
				}
			}
			return result;
		}
	}
#endregion

#region View
	public class PushCampaigns : MonoBehaviour {
		public List<PushCampaign> CurrentPushCampaigns;
		public PushCampaignsXMLDownloader pushCampaignsXMLDownloader;
		public PushPanel pushPanelScript;
		public GameObject pushPanel;


		void Start () {
			// Skips the download when cross-promotion is disabled or a campaign was already shown
			// during this launch.
			if (Main.enabled & !Main.ShowedInThisLaunch){
				pushCampaignsXMLDownloader.OnPushCampaignsXMLDownloaded += OnPushCampaignsXMLLoaded;
				pushCampaignsXMLDownloader.DownloadPushCampaignsXml();
			}

		}

		void OnPushCampaignsXMLLoaded(System.Xml.XmlDocument ResultXML){
			Debugger.Log("Загружен PushCampaigns XML:" + ResultXML.InnerXml);
			CurrentPushCampaigns = XMLParser.ParsePushCampaignXML(ResultXML);
			foreach (PushCampaign Campaign in CurrentPushCampaigns) {
				if (Campaign.isPassibleToShow()){
					// The panel is activated before the setters because SetAppIcon starts a
					// coroutine, which Unity cannot run on an inactive object.
					pushPanel.SetActive(true);
					Main.ShowedInThisLaunch = true;
					pushPanelScript.SetAppName(Campaign.AppName);
					pushPanelScript.SetButtonText(Campaign.ButtonText);
					pushPanelScript.SetButtonURL(Campaign.ButtonURL);
					pushPanelScript.SetPushCampaignId(Campaign.PushCampaignId);
					pushPanelScript.SetAppPromoText(Campaign.PromoText);
					pushPanelScript.SetAppIcon(Campaign.ImageURL);
					break;
				}
			}
			pushCampaignsXMLDownloader.OnPushCampaignsXMLDownloaded -= OnPushCampaignsXMLLoaded;
		}
	}
	#endregion
}
