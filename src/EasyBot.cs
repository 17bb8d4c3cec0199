/*
 * Weakest bot: it always tries a ship ability, shoots at random among unshot cells and does
 * nothing after a kill.
 */
using UnityEngine;

public class EasyBot : Bot
{
    public EasyBot(Field self, Field enemy) : base(self, enemy)
    {
    }

    public override bool WantToUseAbility()
    {
        return true;
    }

    public override void SearchNextShip()
    {

    }

    protected override FieldShotResults NormalShot()
    {
        Point shot = RandomShot();
        return EnemyField.Shot(shot);
    }
}
