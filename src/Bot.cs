/*
 * Shared turn logic for computer players. Each bot records every fired cell in a HitAssistant over
 * the enemy field, and subclasses decide where a normal shot goes, whether to use an ability and
 * what to do after a kill. MakeShot prefers a ready chargeable ability, then a ship ability if
 * wanted, then a normal shot. A normal shot that hits calls MakeShot again, so the bot keeps
 * firing until it misses or no ships remain.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;
using System.Linq;
using System.Reflection;

public abstract class Bot : Player
{
    protected HitAssistant _hitman;

    public Bot(Field self, Field enemy)
        : base(self, enemy)
    {
        _hitman = new HitAssistant(enemy);

        // When the ability manager disables an ability, the bot falls back to a normal shot.
        _abManager.AbilityDisabled += MakeNormalShot;
        _abManager.AbilityUsed += AbilityManager_AbilityUsed;

    }

    public static Bot Parse(string difficulty, Field self, Field enemy)
    {
        // The difficulty names the class: "Normal" becomes "Normalbot", matched case-insensitively
        // to NormalBot. Unknown names throw, and the class needs a (Field, Field) constructor.
        Type type = Type.GetType(difficulty + "bot", true, true);
        var constr = type.GetConstructor(new Type[] { typeof(Field), typeof(Field) });
        return constr.Invoke(new Field[] { self, enemy }) as Bot;
    }

    public void HandleResults(FieldShotResults res)
    {
        foreach (Cell cell in res.FiredCells)
            _hitman.Add(cell.PositionP);

        if (res.ShipKilled)
            SearchNextShip();

    }

    protected Point RandomShot()
    {
        return _hitman.GetRandom();
    }

    private void AbilityManager_AbilityUsed(ActiveAbility sender, FieldShotResults res)
    {
        if (res != null)
        {
            // Results on the bot's own field are not shots at the enemy, so they are not recorded.
            if (res.Target != SelfField)
                HandleResults(res);
        }
        else if (sender is AoE5x5AsyncAbility)
        {
        }
    }

    public override void MakeShot()
    {
        if (_abManager.ChargableReady)
        {
            var res = _abManager.UseChargable();
            HandleResults(res);
            OnFinishedTurn();
        }
        else if (WantToUseAbility())
            MakeAbilityShot();
        else
            MakeNormalShot();
    }

    private void MakeNormalShot()
    {
        FieldShotResults res = NormalShot();
        HandleResults(res);
        if (res.NoMoreShips || res.NoHits)
            OnFinishedTurn();
        else
            MakeShot();
    }
    protected abstract FieldShotResults NormalShot();

    public override void PrepeareToFight()
    {
        SelfField.Visible(true);
        SelfField.SpawnShips(Level.Dock.GetShipsForBot());
        foreach (Ship sh in SelfField.Ships)
            sh.PositionV(SelfField.PointToVector(sh.PositionP));
        OnPrepearingReady();
    }

    public void MakeAbilityShot()
    {
        Ship sh = GetRandomHandler();
        if (sh != null)
        {
            AbilityConfig cfg = new AbilityConfig(sh, SelfField, EnemyField);
            ActiveAbility ability = sh.AbilityHandler.Ability as ActiveAbility;
            _abManager.Handle(ability, true);
            Debug.Log("invoking " + ability);
            // CastLike is generic; it is closed over the bot's concrete type, for example
            // CastLike<HardBot>, before being invoked with the config.
            MethodInfo castlike = ability.GetType().GetMethod("CastLike");
            MethodInfo generified = castlike.MakeGenericMethod(GetType());
            generified.Invoke(ability, new AbilityConfig[] { cfg });
        }
        else
        {
            MakeNormalShot();
        }
    }

    private Ship GetRandomHandler()
    {
        List<Ship> abilitys = SelfField.Ships
            .Where(s => s.Health.Alive && s.AbilityHandler.Ability != null)
            .ToList();

        if (abilitys.Count > 0)
        {
            return abilitys.Random();
        }

        return null;
    }

    protected enum SearchingDirection
    {
        Forward = 1,
        Backward = -1
    }

    public abstract bool WantToUseAbility();

    public abstract void SearchNextShip();
}
