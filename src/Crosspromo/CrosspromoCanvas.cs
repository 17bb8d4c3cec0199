/*
 * Registers this canvas in Main and sets its CanvasScaler reference resolution: 1920x1080 when the
 * screen is wider than tall, otherwise 1080x1920.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Crosspromo {
	public class CrosspromoCanvas : MonoBehaviour {
		
		void Awake () {
			Main.CrosspromoCanvas = gameObject;
			GetCurrentResolution();
		}

		void GetCurrentResolution(){
			if (Screen.width > Screen.height) {
				Vector2 Resolution = Main.CrosspromoCanvas.GetComponent<CanvasScaler>().referenceResolution;
				// Vector2 is a struct, so the changed copy must be assigned back to the scaler.
				Resolution.Set(1920,1080);
				Main.CrosspromoCanvas.GetComponent<CanvasScaler>().referenceResolution = Resolution;
			} else {
				Main.CrosspromoCanvas.GetComponent<CanvasScaler>().referenceResolution = new Vector2(1080,1920);
			}
		}
	}
}
