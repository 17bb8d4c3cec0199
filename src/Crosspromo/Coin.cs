/*
 * Drives a spinning coin that opens the cross-promotion panel and reacts when a push panel closes.
 * Start registers the coin and its screen position in Main. PushPanel later sets the state to
 * QuickTurn, and Update turns that into a burst of fast spinning. Each spin runs as a coroutine
 * that steps the Animator speed down from 5 to 1 and then returns the state to Idle. Only an Idle
 * coin accepts a new panel request or a freeze.
 */
using UnityEngine;
using System.Collections;

namespace Crosspromo {
	public class Coin : MonoBehaviour {


		public enum CoinState{
			Idle = 0,
			QuickTurn = 1,
			TurnDown = 2,
			OpenPanel = 3
		}

		public CoinState CurrentState;

		public Camera MainCamera;

		void Start () {
			Main.SyladexCoin = this;
			Debugger.Log("Позиция монетки:" + RectTransformUtility.WorldToScreenPoint(null, transform.position));
			// The position is computed once, here. PushPanel's closing animation flies toward this
			// stored point, so it does not follow a coin that moves later.
			Main.SyladexCoinScreenPosition = RectTransformUtility.WorldToScreenPoint(MainCamera, transform.position);
		}

		void Update () {
			QuickTurnBehaviour();
		}

		void QuickTurnBehaviour (){
			// Switching to TurnDown in the same frame stops the next Update from starting a second
			// coroutine.
			if (CurrentState == CoinState.QuickTurn) {
				StartCoroutine(TurnDown());
				CurrentState = CoinState.TurnDown;
			}
		}

		public void OpenCrosslinksPanel(){
			if (CurrentState == CoinState.Idle) {
				StartCoroutine(OpenCrossLinkPanel());
				CurrentState = CoinState.OpenPanel;
			}
		}

		/// <summary>
		/// Freezes the Animator for 10 seconds. The state stays Idle, so a panel request made
		/// during that time still runs its own speed steps, and SetSpeed1 later forces the speed
		/// back to 1.
		/// </summary>
		public void SetZeroSpeed (){
			if (CurrentState == CoinState.Idle) {
				gameObject.GetComponent<Animator>().speed = 0;
				StartCoroutine(SetSpeed1());
			}
		}
		
		/// <summary>
		/// Speeds 5, 4, 3 and 2 each last 0.2 s, so normal speed returns after 0.8 s.
		/// </summary>
		IEnumerator TurnDown() {
			float Interval = 0.2f;
			gameObject.GetComponent<Animator>().speed = 5;
			yield return new WaitForSeconds (Interval);
			gameObject.GetComponent<Animator>().speed = 4;
			yield return new WaitForSeconds (Interval);
			gameObject.GetComponent<Animator>().speed = 3;
			yield return new WaitForSeconds (Interval);
			gameObject.GetComponent<Animator>().speed = 2;
			yield return new WaitForSeconds (Interval);
			gameObject.GetComponent<Animator>().speed = 1;
			CurrentState = CoinState.Idle;
		}

		IEnumerator OpenCrossLinkPanel() {
			if (Screen.width > Screen.height) {
				Main.CrosslinksHorizontal.SetActive (true);
			} else {
				Main.CrosslinksVertical.SetActive (true);
			}
			float Interval = 0.2f;
			gameObject.GetComponent<Animator>().speed = 5;
			yield return new WaitForSeconds (Interval);
			gameObject.GetComponent<Animator>().speed = 4;
			yield return new WaitForSeconds (Interval);
			gameObject.GetComponent<Animator>().speed = 3;
			yield return new WaitForSeconds (Interval);
			gameObject.GetComponent<Animator>().speed = 2;
			yield return new WaitForSeconds (Interval);
			gameObject.GetComponent<Animator>().speed = 1;
			CurrentState = CoinState.Idle;
		}

		IEnumerator SetSpeed1 () {
			yield return new WaitForSeconds(10);
			gameObject.GetComponent<Animator>().speed = 1;
		}
	}
}
