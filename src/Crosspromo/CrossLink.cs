/*
 * Plain data for one promoted app, as returned by XMLParser.ParseCrossLinksXML.
 */
namespace Crosspromo {
#region Model
	public class CrossLink {
		public string AppName;
		public string BundleName;
		public string PromoText;
		public string ButtonText;
		public string ButtonURL;
		public string ImageURL;
	}
	#endregion

}
