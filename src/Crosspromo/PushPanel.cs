/*
 * Displays one push campaign and animates it away when closed. Start reports the show once, while
 * OnEnable raises Appeared on every activation. Closing raises Closed and runs GoHomeAndDie. That
 * coroutine shrinks the window, flying it toward the stored coin position when a coin is
 * registered, then sets the coin to QuickTurn and hides the panel. Following the link reports the
 * transition and hides the panel at once, without the animation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Crosspromo {
	public class PushPanel : MonoBehaviour, IAdvertisment {
		public event System.Action<IAdvertisment> Appeared;
		public event System.Action<IAdvertisment> Closed;
		public GameObject AppIcon;
		public GameObject AppName;
		public GameObject AppPromoText;
		public GameObject ButtonText;
		public string PushCampaignId;
		public string ButtonURL;
        public RateGamePlusLocalisation rate;

		public void SetAppName (string AppNameText) {
			AppName.GetComponent<Text>().text = AppNameText;
		}

		public void SetAppPromoText (string AppPromoString) {
			AppPromoText.GetComponent<Text>().text = AppPromoString;
		}

		public void SetButtonText (string AppButtonString) {
			ButtonText.GetComponent<Text>().text = AppButtonString;
		}

		public void SetAppIcon (string ImageURL){
			StartCoroutine(DownloadIcon(ImageURL));
		}

		public void SetButtonURL(string Url){
			ButtonURL = Url;
		}

		public void SetPushCampaignId (string pushCampaignId){
			PushCampaignId = pushCampaignId;
		}

		/// <summary>
		/// On success the icon becomes a sprite of the whole texture with an opaque white tint. On
		/// error it stays as it was.
		/// </summary>
		IEnumerator DownloadIcon(string ImageURL){
			WWW IconFile = new WWW(ImageURL);
			yield return IconFile;
			if (IconFile.error == null) {
				Texture2D IconTexture = IconFile.texture;
				Sprite Icon = Sprite.Create (IconTexture, new Rect (0, 0, IconTexture.width, IconTexture.height), Vector2.zero);
				AppIcon.GetComponent<Image>().color = new Color32 (255, 255, 255, 255);
				AppIcon.GetComponent<Image>().sprite = Icon;
			}
			IconFile.Dispose();
		}
		void Start () {
			Reports.ReportPushMessageShowed(PushCampaignId);
		}

		void OnEnable () {
			if (Appeared != null)
				Appeared(this);
		}

		public void Close () {
			CloseWindow();
		}

		public void OpenLink () {
			Application.OpenURL(ButtonURL);
			Reports.ReportPushMessageTransition(PushCampaignId);
			gameObject.SetActive(false);
            rate.startScript();
			OnClosed();
		}

		public void CloseWindow () {
			// Closed is raised before the animation starts, so listeners hear of it while the
			// window is still shrinking.
			OnClosed();
			StartCoroutine(GoHomeAndDie());
            rate.startScript();
        }

		void OnClosed () {
			if (Closed != null)
				Closed(this);
		}

		IEnumerator GoHomeAndDie (){
			if (Main.SyladexCoin == null) {
				// Stepping 0.05 from 0 to 1 takes about twenty frames, and each frame cuts the
				// scale by 0.05.
				for (float i = 0; i <= 1; i+=0.05f) {
					gameObject.GetComponent<RectTransform>().localScale = new Vector2 (gameObject.GetComponent<RectTransform>().localScale.x - 0.05f, gameObject.GetComponent<RectTransform>().localScale.y - 0.05f); 
						yield return null;
					}
			} else {
				Vector2 CoinPositionInCurrentCanvas = new Vector2 ();
				Vector2 WindowPosition = new Vector2 ();
				Vector2 Diff = new Vector2 ();
				// With a null camera, the stored screen point is converted directly into the
				// canvas's local space.
				RectTransformUtility.ScreenPointToLocalPointInRectangle (Main.CrosspromoCanvas.GetComponent<RectTransform>(), Main.SyladexCoinScreenPosition, null, out CoinPositionInCurrentCanvas);
				WindowPosition = gameObject.GetComponent<RectTransform>().localPosition;
				Diff = CoinPositionInCurrentCanvas - WindowPosition;
				for (float i = 0; i <= 1; i+=0.05f) {
					// The position moves linearly from the window toward the coin. For example, a
					// window at (0,0) and a coin at (300,-500) gives (150,-250) when i is 0.5.
					gameObject.GetComponent<RectTransform>().localPosition = new Vector2 (WindowPosition.x + (Diff.x*i), WindowPosition.y + (Diff.y*i)); 
					gameObject.GetComponent<RectTransform>().localScale = new Vector2 (gameObject.GetComponent<RectTransform>().localScale.x - 0.05f, gameObject.GetComponent<RectTransform>().localScale.y - 0.05f); 
						yield return null;
				}
			}
			// Setting QuickTurn makes Coin.Update start its fast spin on the next frame.
			if (Main.SyladexCoin != null)
				Main.SyladexCoin.CurrentState = Coin.CoinState.QuickTurn;
			gameObject.SetActive(false);
		}
	}
}
