// The start's SplashScene: the SplashScene behaviour with its two hidden logos.
using UnityEngine;

namespace Host
{
	public static class SplashSceneBuilder
	{
		public static void Build()
		{
			Kit.Camera();
			var canvas = Kit.Obj("Canvas");
			var splash = Kit.Obj("SplashScene").AddComponent<SplashScene>();
			splash.engLogo = Kit.Panel("EngLogo", canvas);
			splash.ruLogo = Kit.Panel("RuLogo", canvas);
		}
	}
}
