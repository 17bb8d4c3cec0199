/*
 * Reveals ships inside a 3×3 block of the enemy field as sonar marks. The computer picks the block
 * at random on every difficulty. The player drags the ability, and the block under it is read on
 * release. CheckField fills _results with world positions, and OnMouseUp turns them into marks. If
 * any ship in the block has stealth, the marks land on random shootable cells instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SonarAbility : ActiveAbility
{
    private List<Vector3> _results;

    protected override void EasyCast()
    {
        var w = _config.EnemyField.Width;
        var h = _config.EnemyField.Height;

        // The upper bound of (w-3, h-3) keeps to = from+2 inside the field; on a 10-wide field,
        // from.X at most 7 gives to.X at most 9.
        var from = Point.RandomInArea(new Point(0, 0), new Point(w - 3, h - 3));
        var to = from.Add(2, 2);

        CheckField(Point.PointsBetween(from, to));

        OnUsed();
    }

    protected override void NormalCast()
    {
        EasyCast();
    }

    protected override void HardCast()
    {
        EasyCast();
    }

    public override void Enable()
    {
        var botLeft = new Point(2, 2);
        this.PositionV(_config.EnemyField.PointToVector(botLeft));
        InGameLocalisation.SkillText.text = Localisation.GetString("Sonar");
        ActiveAbility.currAbility = gameObject.name;
    }

    public override void Disable()
    {
        OnDisabled();
    }

    public void CheckField(IEnumerable<Point> area)
    {
        Field enemy = _config.EnemyField;
        Func<Point, Cell> pointToCell = p => enemy.PointToCell(p);

        List<Point> shotableArea = area.Where(p => pointToCell(p).SupportsShot).ToList();
        var shipPoints = shotableArea.Where(p => pointToCell(p).HasShip);
        // Ships are counted only on cells that still support a shot, so cells already shot at are
        // never reported.
        bool inStealth = shipPoints.Any(p => pointToCell(p).Ship.AbilityHandler.Handle<StealthAbility>());
        var res = shipPoints.ToList();
        if (inStealth)
        {
            res.Clear();
            // The count is taken before the loop because shipPoints is a lazy query over
            // shotableArea, which the loop shrinks. Removing each pick keeps the false marks
            // distinct and equal in number to the real ones.
            int count = shipPoints.Count();
            for (int i = 0; i < count; i++)
            {
                int index = UnityEngine.Random.Range(0, shotableArea.Count());
                res.Add(shotableArea[index]);
                shotableArea.RemoveAt(index);
            }
        }

        _results = res.Select(p => enemy.PointToVector(p)).ToList();
    }

    private void OnMouseDrag()
    {
        int width = _config.EnemyField.Width - 1;
        int height = _config.EnemyField.Height - 1;
        FollowMouse(new Point(2, 2), new Point(width, height), false);
    }

    private void OnMouseUp()
    {
        if (InGameController.permissionCollider)
        {
            CheckField(Area);
            var marker = Level.Marker;
            foreach (var result in _results)
            {
                marker.SetMark(MarkType.Sonar, result, true);
            }

            if (SoundScript._voiceOnOff) ButtonClickedSound.SonarSound.Play();
            OnUsed();
        }
    }
}
