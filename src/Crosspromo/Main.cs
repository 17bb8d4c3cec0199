/*
 * Shared cross-promotion settings live in static fields of Main, and every other class here reads
 * them to build server URLs. Reports sends GET requests that tag each event with the platform,
 * language and bundle id, and it never waits for the reply. The three downloader components fetch
 * XML for a banner, for cross links and for push campaigns, load it into a fresh XmlDocument and
 * raise an event carrying that document. XMLParser turns those documents into lists of
 * PushCampaign and CrossLink, or into a single Banner. Set bundleId and platform before any URL is
 * built, since every URL embeds them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Xml;

namespace Crosspromo
{
    public static class Main
    {
        public static string ServerURL = "http://promo-server.example/";

        /// <summary>
        /// Every report and download URL reads this value. If it is left null, string concatenation
        /// turns it into an empty query value.
        /// </summary>
        public static string bundleId;

        /// <summary>
        /// Until assigned, this holds Android, the enum's first value. The enum name itself goes
        /// into URLs, for example platform=iOS.
        /// </summary>
        public static Platform platform;

        /// <summary>
        /// This is captured once, when Main is first initialised, and Reports uses that copy. The
        /// downloaders read Application.systemLanguage again each time they build a URL.
        /// </summary>
        public static SystemLanguage systemLanguage = Application.systemLanguage;

        public static bool ShowedInThisLaunch = false;

        public static bool enabled;
        public static bool debugOn;

        public static bool facebookButton;
        public static string facebookLink;

        public static bool twitterButton;
        public static string twitterLink;

        public static GameObject CrosspromoCanvas;
        public static GameObject CrosslinksVertical;
        public static GameObject CrosslinksHorizontal;
        public static GameObject PushMessages;
        
        public static Coin SyladexCoin;
        public static Vector2 SyladexCoinScreenPosition; 
    }

    public static class Reports
    {
        /// <summary>
        /// Builds the report URL from Main's fields plus the campaign id, then issues a GET through
        /// WWW without waiting for or reading the response. Enum values are appended by name, so
        /// the URL contains ReportType=PushShow.
        /// </summary>
        public static void ReportPushMessageShowed(string PushCampaignId)
        {
            string ReportURL =
                Main.ServerURL
                + "ReportReceiver.php?platform=" + Main.platform
                + "&language=" + Main.systemLanguage
                + "&BundleName=" + Main.bundleId
                + "&ReportType=" + ReportType.PushShow
                + "&PushCampaignId=" + PushCampaignId;
                Debugger.Log("Push Message Show Report URL:" + ReportURL);
            WWW PushMessageShowReportLoad = new WWW(ReportURL);
        }

        /// <summary>
        /// The request has the same shape as the show report and differs only in
        /// ReportType=PushTransition.
        /// </summary>
        public static void ReportPushMessageTransition(string PushCampaignId)
        {
            string ReportURL =
                Main.ServerURL 
                + "ReportReceiver.php?platform=" + Main.platform
                +"&language=" + Main.systemLanguage
                + "&BundleName=" + Main.bundleId
                + "&ReportType=" + ReportType.PushTransition
                + "&PushCampaignId=" + PushCampaignId;
                Debugger.Log("Push Message Transition Report URL:"+ReportURL);
            WWW PushMessageTransitionReportLoad = new WWW(ReportURL);
        }

        /// <summary>
        /// Tags the click with the target app's bundle name instead of a campaign id.
        /// </summary>
        public static void ReportCrossLinkTransition(string TargetBundleName)
        {
            string ReportURL =
                Main.ServerURL
                + "ReportReceiver.php?platform=" + Main.platform
                + "&language=" + Main.systemLanguage
                + "&BundleName=" + Main.bundleId
                + "&ReportType=" + ReportType.CrosspromoTransition
                + "&TargetBundleName=" + TargetBundleName;
                Debugger.Log("Cross Link Transition Report URL:"+ReportURL);
            WWW CrosspromoTransitionReportLoad = new WWW(ReportURL);
        }
        /// <summary>
        /// Carries only the common parameters that every report shares.
        /// </summary>
        public static void ReportApplicationStarted()
        {
            string ReportURL =
                Main.ServerURL
                + "ReportReceiver.php?platform=" + Main.platform
                + "&language=" + Main.systemLanguage
                + "&BundleName=" + Main.bundleId
                + "&ReportType=" + ReportType.AppStart;
                Debugger.Log("Application Start Report URL:"+ReportURL);
            WWW AppStartReportLoad = new WWW(ReportURL);
        }
    }

    /// <summary>
    /// Callers subscribe to OnBannerXMLDownloaded and then call DownloadBannerXml to receive the
    /// parsed document.
    /// </summary>
    public class BannerXMLDownloader : MonoBehaviour
    {
        public event BannerXmlLoaded OnBannerXMLDownloaded; 
        /// <summary>
        /// A new document replaces this one at the start of each download, and that same instance
        /// is passed to the event.
        /// </summary>
        public XmlDocument DownloadedBannerXml; 

        /// <summary>
        /// This method is static, unlike the other two URL builders, so the banner URL can be built
        /// without a component instance.
        /// </summary>
        public static string GenerateBannerXMLDownloadURl()
        {
            string URl =
                Main.ServerURL
                + "BannerXMLOut.php?language=" + Application.systemLanguage
                + "&platform=" + Main.platform
                + "&bundlename=" + Main.bundleId;
            Debugger.Log("Создан URL для загрузки XML данных \"Банера\": " + URl);
            return URl;
        }

        public void DownloadBannerXml()
        {
            // Each call gets a fresh document. Setting XmlResolver to null keeps LoadXml from
            // fetching external resources that the document refers to.
            DownloadedBannerXml = new XmlDocument();
            DownloadedBannerXml.XmlResolver = null;
            StartCoroutine(DownloadBannerXml(GenerateBannerXMLDownloadURl()));   
        }

        /// <summary>
        /// Yields until the request finishes, then parses the body. An empty or malformed body
        /// raises XmlException, which is logged with the raw text, and no event fires. Any other
        /// exception is not caught here.
        /// </summary>
        System.Collections.IEnumerator DownloadBannerXml(string Url)
        {
            WWW XmlFile = new WWW(Url);
            yield return XmlFile;
            try
            {
                DownloadedBannerXml.LoadXml(XmlFile.text);
                OnBannerXMLDownloaded.Invoke(DownloadedBannerXml);
            }
            catch (XmlException exc)
            {
                print(XmlFile.text);
                Debug.Log(exc.Message);
            }
        }
    }

    /// <summary>
    /// Follows the same flow as the banner downloader, with an extra event for failure.
    /// </summary>
    public class CrossLinksXMLDownloader : MonoBehaviour
    {
        public event CrossLinksXmlLoaded OnCrossLinksXMLDownloaded; 
        /// <summary>
        /// Raised only when the response text fails to parse as XML.
        /// </summary>
        public event CrossLinksXmlDownloadFailed OnCrossLinksXmlDownloadFailed; 
        
        public XmlDocument DownloadedCrossLinksXml; 
 
        public string GenerateCrossPromotionXMLDownloadURl()
        {
            string URl =
                Main.ServerURL 
                + "CrossPromotionXMLOut.php?language=" + Application.systemLanguage
                + "&platform=" + Main.platform
                + "&bundlename=" + Main.bundleId;
            Debugger.Log("Создан URL для загрузки XML данных \"Кросс-промо\": " + URl);
            return URl;
        }

        public void DownloadCrossLinksXml()
        {
            DownloadedCrossLinksXml = new XmlDocument();
            DownloadedCrossLinksXml.XmlResolver = null;
            StartCoroutine(DownloadCrossLinksXml(GenerateCrossPromotionXMLDownloadURl()));   
        }

        System.Collections.IEnumerator DownloadCrossLinksXml(string Url)
        {
            WWW XmlFile = new WWW(Url);
            yield return XmlFile;
            try
            {
                DownloadedCrossLinksXml.LoadXml(XmlFile.text);
                OnCrossLinksXMLDownloaded.Invoke(DownloadedCrossLinksXml);
            }
            catch (XmlException exc)
            {
                print(XmlFile.text);
                Debug.Log(exc.Message);
                // Lets listeners react when no cross links arrived. The other two downloaders have
                // no such signal.
                OnCrossLinksXmlDownloadFailed();
            }
        }
    }

    /// <summary>
    /// This downloader has the same shape as the other two. It has no failure event, so after a
    /// parse error subscribers get no callback at all.
    /// </summary>
    public class PushCampaignsXMLDownloader : MonoBehaviour
    {
        public event PushCampaignsXmlLoaded OnPushCampaignsXMLDownloaded; 
        public XmlDocument DownloadedPushCampaignsXml; 

        public string GeneratePushCampaignXMLDownloadURl()
        {
            string URl =
                Main.ServerURL
                +"PushCampaignXMLOut.php?language=" + Application.systemLanguage
                +"&platform=" + Main.platform
                +"&bundlename=" + Main.bundleId;
            Debugger.Log("Создан URL для загрузки XML данных \"Пуш кампаний\": " + URl);
            return URl;
        }

        public void DownloadPushCampaignsXml()
        {
            DownloadedPushCampaignsXml = new XmlDocument();
            DownloadedPushCampaignsXml.XmlResolver = null;
            StartCoroutine(DownloadPushCampaignsXml(GeneratePushCampaignXMLDownloadURl()));   
        }

        System.Collections.IEnumerator DownloadPushCampaignsXml(string Url)
        {
            WWW XmlFile = new WWW(Url);
            yield return XmlFile;
            try
            {
                DownloadedPushCampaignsXml.LoadXml(XmlFile.text);
                OnPushCampaignsXMLDownloaded.Invoke(DownloadedPushCampaignsXml);
            }
            catch (XmlException exc)
            {
                print(XmlFile.text);
                Debug.Log(exc.Message);
            }
        }
    }

    /// <summary>
    /// Each parser walks the children of ChildNodes[1], the document's second top-level node. That
    /// assumes something, such as an XML declaration, comes before the root element. Each child of
    /// the root is one record.
    /// </summary>
    public static class XMLParser
    {
        /// <summary>
        /// Reads seven child elements per record, with ShowCount parsed by int.Parse. A missing
        /// element or a non-numeric count throws; the catch logs it and returns the records read
        /// before that point, so the list can be partial or empty.
        /// </summary>
        public static List<PushCampaign> ParsePushCampaignXML(XmlDocument PushCampaignXML)
        {
            var result = new List<PushCampaign>();
            try
            {
                foreach(XmlNode Node in PushCampaignXML.ChildNodes[1])
                {
                    var Campaign = new PushCampaign();
                    Campaign.AppName = Node["AppName"].InnerText;
                    Campaign.ButtonText = Node["ButtonText"].InnerText;
                    Campaign.ButtonURL = Node["ButtonURL"].InnerText;
                    Campaign.ImageURL = Node["ImageURL"].InnerText;
                    Campaign.PromoText = Node["PromoText"].InnerText;
                    Campaign.PushCampaignId = Node["Id"].InnerText;
                    Campaign.ShowCount = int.Parse(Node["ShowCount"].InnerText);
                    result.Add(Campaign);
                }
            }
            catch(System.Exception exc)
            { 
                Debug.Log(exc); 
            }
            return result;        
        }

        /// <summary>
        /// Follows the same pattern without a count, reading six text fields per record. It returns
        /// a partial list if it meets a malformed entry.
        /// </summary>
        public static List<CrossLink> ParseCrossLinksXML(XmlDocument CrossLinksXML)
        {
            var result = new List<CrossLink>();
            try
            {
                foreach(XmlNode Node in CrossLinksXML.ChildNodes[1])
                {
                    var Link = new CrossLink();
                    Link.AppName = Node["AppName"].InnerText;
                    Link.BundleName = Node["BundleName"].InnerText;
                    Link.ButtonText = Node["ButtonText"].InnerText;
                    Link.ButtonURL = Node["ButtonURL"].InnerText;
                    Link.ImageURL = Node["ImageURL"].InnerText;
                    Link.PromoText = Node["PromoText"].InnerText;
                    result.Add(Link);
                }
            }
            catch(System.Exception exc)
            { 
                Debug.Log(exc); 
            }
            return result;           
        }

        /// <summary>
        /// Each record overwrites result, so the last complete record wins. If parsing stops at a
        /// malformed record, the one before it is kept. With no children, the method returns a
        /// default Banner.
        /// </summary>
        public static Banner ParseBannerXML(XmlDocument BannerXML)
        {
            var result = new Banner();
            try
            {
                foreach(XmlNode Node in BannerXML.ChildNodes[1])
                {
                    var Row = new Banner();
                    Row.ButtonURL = Node["ButtonURL"].InnerText;
                    Row.ImageURL = Node["ImageURL"].InnerText;
                    result = Row;
                }
            }
            catch(System.Exception exc)
            { 
                Debug.Log(exc); 
            }
            return result;           
        }
    }

    public delegate void BannerXmlLoaded(XmlDocument xml);

    public delegate void CrossLinksXmlLoaded(XmlDocument xml);

    public delegate void CrossLinksXmlDownloadFailed();

    public delegate void PushCampaignsXmlLoaded(XmlDocument xml);

    /// <summary>
    /// These names are sent verbatim in query strings, so renaming a value changes what the server
    /// receives.
    /// </summary>
    public enum Platform
    {
        Android,
        iOS
    }

    /// <summary>
    /// These names are sent verbatim as ReportType, so renaming a value changes what the server
    /// receives.
    /// </summary>
    public enum ReportType
    {
        AppStart,
        PushShow,
        PushTransition,
        CrosspromoTransition
    }
}
