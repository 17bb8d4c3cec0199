/*
 * A NormalBot that, after each kill, stops shooting the sunk ship's surrounding cells.
 */
using UnityEngine;

public class HardBot : NormalBot
{
    public HardBot(Field self, Field enemy) : base(self, enemy) { }
    public override void SearchNextShip()
    {
        _hitman.RemoveExtraShots();
    }
}
