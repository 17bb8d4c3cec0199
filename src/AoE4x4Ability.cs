/*
 * Targets a 4x4 block on the enemy field and hits five random shootable cells inside it. A player
 * drags the marker and, on release, CheckField picks the cells. A bot instead draws a random 4x4
 * zone, and normal and hard bots redraw until the zone has at least five shootable cells. When
 * fewer than five are available, the ability is disabled rather than used.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class AoE4x4Ability : ActiveAbility
{
    protected override void EasyCast()
    {
        var shot = GetShotInRandomZone();
        Cast(shot);
    }

    protected override void NormalCast()
    {
        IEnumerable<Point> shot;
        // The retry budget is a fifth of the field area. On a 10x10 field that is 20, so the loop
        // draws at most 21 zones. The last zone is kept even if it is too small, and Cast then
        // disables.
        var maxLength = _config.EnemyField.Width * _config.EnemyField.Height / 5;
        var counter = 0;
        do
        {
            shot = GetShotInRandomZone();
            if (shot.Count() >= 5)
                break;
        } while (counter++ < maxLength);
        Cast(shot);
    }

    protected override void HardCast()
    {
        NormalCast();
    }

    /// <summary>
    /// shot is a lazy query, so ToList and Count each evaluate it against the current cells.
    /// Removing each pick from the list guarantees five distinct points.
    /// </summary>
    void Cast(IEnumerable<Point> shot)
    {
        var availableResults = shot.ToList();
        var results = new List<Point>();
        if (shot.Count() >= 5)
        {
            for (int i = 0; i < 5; i++)
            {
                var point = availableResults.Random();
                availableResults.Remove(point);
                results.Add(point);
            }
            OnUsed(new AbilityUsedEventArgs(_config.EnemyField, (cell) => false, results));
        }
        else
            OnDisabled();
    }

    private IEnumerable<Point> GetShotInRandomZone()
    {
        var width = _config.EnemyField.Width;
        var height = _config.EnemyField.Height;
        // The farthest top-left corner, (width-4, height-4), plus the (3,3) offset ends at
        // (width-1, height-1). On a 10x10 field that is (6,6) to (9,9).
        var shotZoneFirstPoint = Point.RandomInArea(new Point(0, 0), new Point(width - 4, height - 4));
        var shotZoneSecondPoint = shotZoneFirstPoint.Add(3, 3);
        var field = _config.EnemyField;
        return Point.PointsBetween(shotZoneFirstPoint, shotZoneSecondPoint).Where(p => field.PointToCell(p).SupportsShot);
    }


    public override void Enable()
    {
        var firstPointOfArea = new Point(2, 2);
        MonoBehelper.PositionV(this, _config.EnemyField.PointToVector(firstPointOfArea));
		InGameLocalisation.SkillText.text = Localisation.GetString ("4x4");
        ActiveAbility.currAbility = gameObject.name;
    }
    public override void Disable()
    {
        OnDisabled();
    }
    public List<Point> Results { get; private set; }

    /// <summary>
    /// The marker is kept between point (2,2) and (Width-2, Height-2).
    /// </summary>
    void OnMouseDrag()
    {
        var width = _config.EnemyField.Width - 2;
        var height = _config.EnemyField.Height - 2;
        FollowMouse(new Point(2, 2), new Point(width, height), false);
    }

    void OnMouseUp()
    {
        // permissionCollider gates input; a release while it is false does nothing.
        if (InGameController.permissionCollider)
        {
            if (CheckField())
            {
                OnUsed(new AbilityUsedEventArgs(_config.EnemyField, (cell) => false, Results));
				if (SoundScript._voiceOnOff)
					ButtonClickedSound.ffSound.Play();
            }
            else
                Disable();
        }
    }

    /// <summary>
    /// Rebuilds Results from the points under the marker, taking five distinct shootable ones at
    /// random. Results stays empty when fewer than five exist.
    /// </summary>
    private bool CheckField()
    {
        Results = new List<Point>();

        var availableResults = Area.Where(p => _config.EnemyField.PointToCell(p).SupportsShot).ToList();
        if (availableResults.Count() >= 5)
        {
            for (int i = 0; i < 5; i++)
            {
                var point = availableResults.Random();
                Results.Add(point);
                availableResults.Remove(point);
            }
            return true;
        }
        return false;
    }


}
