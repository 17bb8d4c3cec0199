/*
 * A delayed 5x5 strike that also exposes its owner. On use, it marks a strip of warning cells near
 * the handler ship on its own field, records a 5x5 target area on the enemy field and reports use
 * with no shot. As an IChargable it is then queued by the manager. ReduceCooldown makes it ready,
 * filling Args with the stored area and BeforeUsing with cleanup. If the handler ship dies first,
 * Failed is set and all Warning marks are erased.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class AoE5x5AsyncAbility : ActiveAbility, IChargable
{
    protected override void EasyCast()
    {
        // Bots use a fixed 5x5 area with no shootability filter. The top-left corner's range
        // leaves four cells of room on each axis.
        _cooldown = 1;
        DetectSelf();
        var width = _config.EnemyField.Width;
        var height = _config.EnemyField.Height;

        var topLeft = Point.RandomInArea(new Point(0, 0), new Point(width - 5, height - 5));
        var botRight = topLeft.Add(4, 4);

        _results = Point.PointsBetween(topLeft, botRight).ToList();
        _config.Handler.Dead += Handler_Dead;
        OnUsed(null);
    }

    protected override void NormalCast()
    {
        EasyCast();
    }

    /// <summary>
    /// Scans every 5x5 window (36 on a 10x10 field) and keeps the one with the most shootable
    /// cells. On a tie, the first window found in row order wins.
    /// </summary>
    protected override void HardCast()
    {
        _cooldown = 1;
        DetectSelf();
        var width = _config.EnemyField.Width;
        var height = _config.EnemyField.Height;
        IEnumerable<Point> maxArea = new List<Point>();
        for (int i = 0; i < height - 4; i++)
        {
            for (int j = 0; j < width - 4; j++)
            {
                var topLeft = new Point(j, i);
                var botRight = topLeft.Add(4, 4);
                var curArea = Point.PointsBetween(topLeft, botRight).Where(p => _config.EnemyField.PointToCell(p).SupportsShot);
                if (maxArea.Count() < curArea.Count())
                    maxArea = curArea;
            }
        }
        _results = maxArea.ToList();
        _config.Handler.Dead += Handler_Dead;
        OnUsed(null);
    }

    public AbilityUsedEventArgs Args { get; private set; }

    public bool Ready { get; private set; }

    public bool Failed { get; private set; }

    /// <summary>
    /// Re-enabling resets the cooldown to 1 and subscribes to the handler's death.
    /// </summary>
    public override void Enable()
    {
        var firstPointOfArea = new Point(2, 2);
        MonoBehelper.PositionV(this, _config.EnemyField.PointToVector(firstPointOfArea));
        _cooldown = 1;
        _config.Handler.Dead += Handler_Dead;
		InGameLocalisation.SkillText.text = Localisation.GetString ("5x5");
        ActiveAbility.currAbility = gameObject.name;
    }

    /// <summary>
    /// Death of the handler ship marks the queued strike as failed, so Tick drops it and
    /// ChargableReady stays false.
    /// </summary>
    void Handler_Dead(object sender)
    {
        Level.Marker.Erase(m => m.Type.Equals(MarkType.Warning));
        Failed = true;
    }

    public override void Disable()
    {
        _config.Handler.Dead -= Handler_Dead;
        OnDisabled();
    }

    private int _cooldown;
    private List<Point> _results;
    /// <summary>
    /// The pre-decrement means a cooldown of 1 becomes ready on the first call. Args are built from
    /// _results at that moment, with a predicate that is always false.
    /// </summary>
    public void ReduceCooldown()
    {
        if (--_cooldown <= 0)
        {
            Args = new AbilityUsedEventArgs(_config.EnemyField, (cell) => false, _results);

            BeforeUsing = () =>
            {
                _config.Handler.Dead -= Handler_Dead;
                Level.Marker.Erase(m => m.Type.Equals(MarkType.Warning));
            };

            Ready = true;
        }
    }

    public System.Action BeforeUsing { get; private set; }

    /// <summary>
    /// The marker is kept between point (2,2) and (Width-3, Height-3), one cell tighter than the
    /// 4x4 ability because the block is larger.
    /// </summary>
    void OnMouseDrag()
    {
        var width = _config.EnemyField.Width - 3;
        var height = _config.EnemyField.Height - 3;
        FollowMouse(new Point(2, 2), new Point(width, height), false);
    }

    void OnMouseUp()
    {
        if (InGameController.permissionCollider)
        {
            SetShotArea();
            DetectSelf();
            OnUsed(null);
			if (SoundScript._voiceOnOff)
				ButtonClickedSound.fxfSound.Play();
        }
    }

    /// <summary>
    /// The area is taken raw from the renderer bounds; shootability is not filtered here.
    /// </summary>
    void SetShotArea()
    {
        _results = Area.ToList();
    }

    public IEnumerable<Point> DangerZone { get; private set; }

    /// <summary>
    /// If the first and last bound points share X, shift moves left; otherwise it moves down in
    /// grid Y. The warned block runs from the first bound point to that point offset by (4,-4),
    /// both shifted by a random 0 to 4. For example, a shift of 2 from (3,6) gives (1,6) to (5,2).
    /// Only points on the map that support a shot get a Warning mark.
    /// </summary>
    void DetectSelf()
    {
        var field = _config.SelfField;
        var posList = _config.Handler.Bounds;
        var sub = posList.Last() - posList.First();

        System.Func<Point, int, Point> shift;
        if (sub.X == 0)
            shift = (p, offset) => { return p.Add(-offset, 0); };
        else
            shift = (p, offset) => { return p.Add(0, offset); };
        var cardinalPoint = posList.First();
        var dangerZone = cardinalPoint.Add(4, -4);
        var maxShift = Random.Range(0, 5);
        DangerZone = Point.PointsBetween(shift(cardinalPoint, maxShift), shift(dangerZone, maxShift))
            .Where(p => !field.BeyondMap(p) && field.PointToCell(p).SupportsShot).ToList();
        foreach (var p in DangerZone)
            Level.Marker.SetMark(MarkType.Warning, field.PointToVector(p), true);
    }
}
