/*
 * Each time the bar is enabled, it shows or hides its Twitter and Facebook buttons to match the
 * flags held in Main.
 */
using UnityEngine;

namespace Crosspromo {
	public class ButtonsBar : MonoBehaviour {

		public GameObject twitterButton;
		public GameObject facebookButton;

		void OnEnable () {
			if (Main.twitterButton) {
				twitterButton.SetActive (true);
			} else {
				twitterButton.SetActive (false);
			}

			if (Main.facebookButton) {
				facebookButton.SetActive (true);
			} else {
				facebookButton.SetActive (false);
			}
		}
	}
}
