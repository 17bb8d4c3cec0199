/*
 * In Awake, publishes the horizontal and vertical panels into Main so that Coin can open the one
 * matching the screen orientation.
 */
using UnityEngine;

namespace Crosspromo {
	public class CrosslinksContainer : MonoBehaviour {
		public GameObject CrossLinksHorizontal;
		public GameObject CrossLinksVertical;

		void Awake () {
			Main.CrosslinksHorizontal = CrossLinksHorizontal;
			Main.CrosslinksVertical = CrossLinksVertical;
		}
	}
}
