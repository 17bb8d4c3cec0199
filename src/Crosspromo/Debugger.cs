/*
 * Forwards messages to Unity's log only while Main.debugOn is true.
 */
using UnityEngine;

namespace Crosspromo {
	public static class Debugger {
		public static void Log(string Out) {
			if (Main.debugOn) Debug.Log(Out);
		}
	}
}
