/*
 * Plain data holder that pairs a banner image address with its click-through address.
 */
namespace Crosspromo {
	public class Banner  {

		public string ButtonURL;
		public string ImageURL;
	}
}
