/*
 * A game manager that starts play and reports its end through GameOver.
 */
using System;

public interface IGameManager
{
	event Action<IGameManager, GameEventArgs> GameOver;
	void StartGame();
}
