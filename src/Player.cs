/*
 * Shared base for players. It holds both fields, an AbilityManager, and the events that tell the
 * game when a turn ends or preparation is done. Ending a turn always ticks the ability manager
 * before FinishedTurn is raised.
 */
using System;
using UnityEngine;

public abstract class Player : IPlayer
{
    public event Action FinishedTurn;
    public event Action ReadyToPlay;

    protected AbilityManager _abManager;

    public Player(Field self, Field enemy)
    {
        SelfField = self;
        EnemyField = enemy;
        _abManager = new AbilityManager();
        _abManager.AbilityUsed += AbilityManager_AbilityUsed;
    }

    private void AbilityManager_AbilityUsed(ActiveAbility sender, FieldShotResults res)
    {
        // An ability ends the turn when its result is null or aimed at the enemy field. A result
        // targeting the player's own field does not end it.
        if (res == null || res.Target == EnemyField)
        {
            OnFinishedTurn();
        }
    }
    public void ShowShips()
    {
        SelfField.ShowShips();
    }
    public void ShowField()
    {
        SelfField.Visible(true);
    }
    public abstract void MakeShot();
    public abstract void PrepeareToFight();

    private void OnReadyToPlay()
    {
        if (ReadyToPlay != null)
            ReadyToPlay();
    }

    protected void OnFinishedTurn()
    {
        _abManager.Tick();
        if(FinishedTurn != null)
            FinishedTurn();
    }

    protected void OnPrepearingReady()
    {
        foreach(Ship ship in SelfField.Ships)
        {
            // Ships are reparented before ReadyToPlay is raised, so listeners already see them
            // under the field.
            ship.transform.parent = SelfField.transform;
        }

        OnReadyToPlay();
    }

    public Field SelfField { get; private set; }
    public Field EnemyField { get; private set; }
}
