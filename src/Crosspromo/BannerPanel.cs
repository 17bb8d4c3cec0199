/*
 * Shows a promotional banner by downloading an image from a URL into this object's Image
 * component, and opens a stored link when clicked.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Crosspromo {
	public class BannerPanel : MonoBehaviour {

		public string ButtonURL;

		public void SetBannerImage(string ImageURL){
			StartCoroutine(DownloadBannerImage(ImageURL));
		}

		public void SetButtonURL(string Url){
			ButtonURL = Url;
		}

		/// <summary>
		/// Waits for the request to finish. On success it builds a sprite from the whole texture,
		/// with its pivot at the bottom-left, and sets the Image to opaque white so the picture is
		/// not tinted. On error the Image is left as it was, and the request is disposed in both
		/// cases.
		/// </summary>
		IEnumerator DownloadBannerImage(string ImageURL){
			WWW IconFile = new WWW(ImageURL);
			yield return IconFile;
			if (IconFile.error == null) {
				Texture2D IconTexture = IconFile.texture;
				Sprite Icon = Sprite.Create (IconTexture, new Rect (0, 0, IconTexture.width, IconTexture.height), Vector2.zero);
				GetComponent<Image> ().color = new Color32 (255, 255, 255, 255);
				GetComponent<Image> ().sprite = Icon;
			}
			IconFile.Dispose();
		}

		public void OpenLink(){
			Application.OpenURL(ButtonURL);
		}
	}
}
