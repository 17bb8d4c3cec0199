/*
 * Turns both circles about the z axis each frame at frame-rate independent speeds: 100 and 80
 * degrees per second.
 */
using UnityEngine;

namespace Crosspromo {
	public class LoadingAnimation : MonoBehaviour {

		public GameObject OuterCircle;
		public GameObject InnerCircle;
		// Update is called once per frame
	void Update () {
			OuterCircle.transform.Rotate (0, 0, -100 * Time.deltaTime);
			InnerCircle.transform.Rotate (0, 0, -80 * Time.deltaTime);
	}
	}
}
