/*
 * Runs a human-versus-bot game. It builds both fields from the mission's first and last field
 * configs, lets each player prepare in turn, then alternates shots until one field has no live
 * ships. _currentPlayer first counts the prepared players, then indexes whose turn it is. Each
 * player's ReadyToPlay and FinishedTurn events call back into Player_Ready and Player_Finished.
 * The winner and a star rating are left in static fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class PvEManager : IGameManager 
{
	public event Action<IGameManager, GameEventArgs> GameOver;
	public event Action NextTurn;

	private int _currentPlayer;
	private List<IPlayer> players;
	public TilesData tilesData;
	public static string _winner;
	public static int stars;

	public void StartGame()
	{
		_currentPlayer = 0;
		var fields = MissionFactory.Current.FieldConfigs;
		Field playerSelfField = Field.Create(fields.First());
		Field botSelfField = Field.Create(fields.Last());

		players = new List<IPlayer>();

		players.Add(new HumanPlayer(playerSelfField, botSelfField));
		players.Add(Bot.Parse(MissionFactory.Current.Difficulty, botSelfField, playerSelfField));

		foreach (var player in players)
		{
			MonoBehelper.Visible(player.SelfField, false);
		}

		Player_Ready();
	}

	private void Player_Ready()
	{
		// Each ReadyToPlay re-enters here, so the players prepare one after another.
		if (AllPlayersInitialized())
		{
			ShowPlayers();
			LockFields();
			Player_Finished();
		}
		else
			InitNextPlayer();
	}

	private bool AllPlayersInitialized()
	{
		return _currentPlayer == players.Count;
	}

	private void ShowPlayers()
	{
		players.ForEach(pl =>
		{
			MonoBehelper.Visible(pl.SelfField, true);
			if(pl is HumanPlayer)
				pl.ShowShips();
		});
	}

	private void LockFields()
	{
		// Two fixed positions, indexed by player order.
		var positions = new[] { new Vector3(-6.75f, 1.48f), new Vector3(1.66f, 1.48f) };

		for (int i = 0; i < players.Count; i++)
		{
			var pl = players[i];
			// Only the bot's field is locked.
			pl.SelfField.Lock(locked: pl is Bot);
			MonoBehelper.PositionV(pl.SelfField, positions[i]);

			if (pl is HumanPlayer)
			{
				foreach (var ship in pl.SelfField.Ships)
				{
					var cannon = ship.GetComponent<CannonHandler>();
					if (cannon != null)
						cannon.RotateCannonsTo(new Vector3(100, -1));
				}
			}
		}
	}

	private void InitNextPlayer()
	{
		players[_currentPlayer].ReadyToPlay += Player_Ready;
		players[_currentPlayer].FinishedTurn += Player_Finished;
		players[_currentPlayer++].PrepeareToFight();
	}

	private void Player_Finished()
	{
		if (AnyFieldWithoutShips())
		{
			OnGameOver();
			
		}
		else
			NextPlayer().MakeShot();
	}

	private IPlayer NextPlayer()
	{
		// After setup _currentPlayer is 2, so it wraps to 0 and the human shoots first.
		_currentPlayer %= players.Count;
		return players[_currentPlayer++];
	}

	private bool AnyFieldWithoutShips()
	{
		// The human's field is checked first, so if both fleets are gone the bot wins.
		if (players[0].SelfField.IsEverybodyDead)
		{
			_winner = "bot";
			stars = 0;
			
			return true;
		}

		if (players[1].SelfField.IsEverybodyDead)
		{
			_winner = "player";
			
			// Stars depend on live human ships: 6 or more give 3, 3 to 5 give 2, and 1 or 2 give
			// 1.
			if(players[0].SelfField.Ships.Count(s => s.Health.Alive) >= 6)
			{
				stars = 3;
			}
			else if(players[0].SelfField.Ships.Count(s => s.Health.Alive) >= 3 && players[0].SelfField.Ships.Count(s => s.Health.Alive) <= 5)
			{
				stars = 2;
			}
			else if(players[0].SelfField.Ships.Count(s => s.Health.Alive) < 3 && players[0].SelfField.Ships.Count(s => s.Health.Alive) > 0)
			{
				stars = 1;
			}			
			
			return true;
		}

		return false;
	}

	private void OnNextTurn()
	{
		if (NextTurn != null)
			NextTurn();
	}

	private void OnGameOver()
	{
		foreach (var player in players)
		{
			player.ShowShips();
		}

		if (GameOver != null)
			GameOver(this, new GameEventArgs("My congratulations"));
	}
}
