// The start's scene list: registers every scene builder with the engine stand-in.
using UnityEngine;

namespace Host
{
	public static class Scenes
	{
		public static void Register()
		{
			Engine.RegisterScene("SplashScene", SplashSceneBuilder.Build);
			Engine.RegisterScene("MainScene", MainSceneBuilder.Build);
			Engine.RegisterScene("GameScene", GameSceneBuilder.Build);
			Engine.RegisterScene("MapEditor", MapEditorSceneBuilder.Build);
		}
	}
}
