/*
 * In Awake, copies inspector settings into Main's static fields, where the rest of the
 * cross-promotion code reads them. It also picks the platform and the matching bundle id.
 */
using UnityEngine;

namespace Crosspromo {
	public class Initialise : MonoBehaviour {
		public bool crossPromoEnabled;
		public bool debugOn;

		[Header ("Bundles")]
		public string androidBundleId;
		public string iosBundleId;
		
		[Header ("Facebook settings")]
		public bool facebookButton;
		public string facebookLink;
		
		[Header ("Twitter settings")]
		public bool twitterButton;
		public string twitterLink;

		// Use this for initialization
		void Awake () {
			Main.debugOn = debugOn;
			Main.enabled = crossPromoEnabled;
			// This must run before selectBundleId, which reads Main.platform rather than taking a
			// parameter.
			Main.platform = detectPlatform();
			Main.bundleId = selectBundleId();
			Main.twitterButton = twitterButton;
			Main.facebookButton = facebookButton;
			Main.facebookLink = facebookLink;
			Main.twitterLink = twitterLink;
		}
		
		public Platform detectPlatform () {
			// Any platform other than iPhone, including the editor, is treated as Android.
			Platform platform = Platform.Android;
			if (Application.platform == RuntimePlatform.IPhonePlayer) platform = Platform.iOS;
			else if (Application.platform == RuntimePlatform.Android) platform = Platform.Android;
			Debugger.Log("Platform detected:" + platform);
			return platform;
		}
		
		public string selectBundleId () {
			// Returns the inspector id for the stored platform. The empty default remains if
			// Main.platform matches neither value.
			string bundleId = string.Empty;
			if (Main.platform == Platform.Android)
				bundleId = androidBundleId;
			if (Main.platform == Platform.iOS)
				bundleId = iosBundleId;
			Debugger.Log("BundleId selected:"+bundleId);
			return bundleId;
		}
	}
}
