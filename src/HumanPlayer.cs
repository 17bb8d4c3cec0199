/*
 * Turns mouse input into the human player's moves. MakeShot either fires a charged ability and
 * ends the turn, or enables clicks on the enemy field and on the player's own living ships.
 * Clicking a ship with an ability hands that ability to the manager and pauses enemy clicks. Each
 * enemy-field click fires, and the turn ends once a shot hits nothing or sinks the last ship.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class HumanPlayer : Player
{
    public event Action<Point> MadeShot;

    public HumanPlayer(Field self, Field enemy) : base(self, enemy)
    {
        // Re-enables enemy clicks whenever the manager raises AbilityDisabled, undoing the pause
        // set in Ship_MouseDown.
        _abManager.AbilityDisabled += () => HandleEnemy(true);
    }

    public void SkipTurn()
    {
        HandleEnemy(false);
        OnFinishedTurn();
    }

    public override void MakeShot()
    {
        if (_abManager.ChargableReady)
        {
            _abManager.UseChargable();
            OnFinishedTurn();
        }
        else
        {
            HandleEnemy(true);

            foreach (Ship ship in SelfField.Ships)
            {
                // Removing the handler first keeps each ship at one subscription, and dead ships
                // end up with none.
                ship.MouseDown -= Ship_MouseDown;
                if (ship.Health.Alive)
                    ship.MouseDown += Ship_MouseDown;
            }
        }
    }

    public void HandleEnemy(bool handle)
    {
        // Unsubscribing first means repeated calls never stack handlers, and passing false simply
        // leaves the handler off.
        EnemyField.MouseUp -= EnemyField_MouseUp;

        if (handle)
            EnemyField.MouseUp += EnemyField_MouseUp;
    }

    private void Ship_MouseDown(object sender)
    {
        AbilityHandler handler = (sender as Ship).AbilityHandler;

        if(handler.Ability == null)
        {
            return;
        }

        InGameLocalisation.ChangeTxtSkill(handler.Ability.ToString());
        AbilityConfig config = new AbilityConfig(sender as Ship, SelfField, EnemyField);
        _abManager.Set(handler.Ability as ActiveAbility, config);
        HandleEnemy(false);
    }

    private void EnemyField_MouseUp(object sender, SeaEventArgs e)
    {
        FieldAimEventArgs eAim = e as FieldAimEventArgs;

        if (eAim.ShotableTarget)
        {
            SelfField.MakeShotFromRandomCannon(eAim.PositionV);

            FieldShotResults shotResult = EnemyField.Shot(eAim.PositionP);
            OnMadeShot(eAim.PositionP);
            // A hit that leaves ships afloat keeps both the turn and the click handler, so the
            // player shoots again.
            if (shotResult.NoMoreShips || shotResult.NoHits)
            {
                HandleEnemy(false);       
                OnFinishedTurn();
            }
        }
    }

    private void OnMadeShot(Point p)
    {
        if (MadeShot != null)
            MadeShot(p);
    }

    public override void PrepeareToFight()
    {
        var manager = new PrepareManager();

        manager.Done += OnPrepearingReady;
        manager.InitField(SelfField);
    }
}
