/*
 * In-game flags shared by the scripts: whether colliders may pass on input, whether a battle is
 * running and whether the game-over screen is up.
 */
public static class InGameController
{
	public static bool permissionCollider;
	public static bool gameMode;
	public static bool gameOverMode;
}
