/*
 * What one shot at a field did: the cells it fired, whether it sank a ship, whether the field has
 * no ship left afloat and whether it missed every ship.
 */
using System.Collections.Generic;
using System.Linq;

public class FieldShotResults
{
    public FieldShotResults(Field target, List<Cell> firedCells)
    {
        Target = target;
        FiredCells = firedCells;
    }

    public Field Target { get; private set; }
    public List<Cell> FiredCells { get; private set; }

    public bool ShipKilled
    {
        get { return FiredCells.Any(c => c.HasShip && c.Ship.Health.Dead); }
    }

    public bool NoMoreShips
    {
        get { return Target.IsEverybodyDead; }
    }

    public bool NoHits
    {
        get { return !FiredCells.Any(c => c.HasShip); }
    }
}
