/*
 * A player with its own field that prepares, shoots, shows ships and signals readiness.
 */
using System;

public interface IPlayer
{
	Field SelfField { get; }
	void MakeShot();
	void ShowShips();
	void PrepeareToFight();
	event Action ReadyToPlay;
	event Action FinishedTurn;
}
