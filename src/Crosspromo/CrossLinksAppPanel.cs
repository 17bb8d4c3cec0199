/*
 * One app tile in the cross-promotion list. CrossLinks fills its name, promo text, icon URL,
 * bundle name and link through the setters. A click reports the bundle name before opening the
 * link.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Crosspromo {
	public class CrossLinksAppPanel : MonoBehaviour {
		public GameObject AppIcon;
		public GameObject AppName;
		public GameObject AppPromoText;
		public string ButtonURL;
		public string BundleName;

		public void SetAppName (string AppNameText) {
			AppName.GetComponent<Text>().text = AppNameText;
		}

		public void SetAppPromoText (string AppPromoString) {
			AppPromoText.GetComponent<Text>().text = AppPromoString;
		}

		public void SetAppIcon (string ImageURL){
			StartCoroutine(DownloadIcon(ImageURL));
		}

		public void SetButtonURL(string Url){
			ButtonURL = Url;
		}

		public void SetBundleName(string bundleName){
			BundleName = bundleName;
		}

		/// <summary>
		/// On a successful download the icon becomes a sprite over the whole texture with an opaque
		/// white tint. On error the icon is left unchanged, and the request is disposed in both
		/// cases.
		/// </summary>
		IEnumerator DownloadIcon(string ImageURL){
			WWW IconFile = new WWW(ImageURL);
			yield return IconFile;
			if (IconFile.error == null) {
				Texture2D IconTexture = IconFile.texture;
				Sprite Icon = Sprite.Create (IconTexture, new Rect (0, 0, IconTexture.width, IconTexture.height),Vector2.zero);
				AppIcon.GetComponent<Image>().color = new Color32 (255, 255, 255, 255);
				AppIcon.GetComponent<Image>().sprite = Icon;
			}
			IconFile.Dispose();
		}

		public void OpenLink(){
			Reports.ReportCrossLinkTransition (BundleName);
			Application.OpenURL(ButtonURL);
		}
	}
}
