/*
 * Shared plumbing for player and bot abilities. AbilityConfig bundles the owning ship with its own
 * field and the enemy field. ActiveAbility stores that config and then either shows itself for
 * mouse aiming (Enable) or runs an automatic cast chosen by bot difficulty (CastLike). While
 * enabled, it listens to MouseUp on both fields. A subclass ends a cast with OnUsed, which unhooks
 * those listeners, hides the object and raises Used, or with OnDisabled, which unhooks them and
 * raises Disabled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class AbilityConfig
{
    public AbilityConfig(Ship handler, Field self, Field enemy)
    {
        Handler = handler;
        SelfField = self;
        EnemyField = enemy;
    }

    public Ship Handler { get; private set; }
    public Field SelfField { get; private set; }
    public Field EnemyField { get; private set; }
}

public abstract class Ability : MonoBehaviour
{
    protected Ability()
    { }

    public override string ToString()
    {
        return GetType().Name;
    }
}

abstract public class ActiveAbility : Ability
{
    protected bool MouseOverField;
    protected AbilityConfig _config;
    public static string currAbility;

    public abstract void Disable();
    public abstract void Enable();

    protected abstract void EasyCast();
    protected abstract void NormalCast();
    protected abstract void HardCast();

    /// <summary>
    /// Empty handlers are attached so Used, Enabled and Disabled can be raised directly without a
    /// null check.
    /// </summary>
    public ActiveAbility()
    {
        Used += (sender, e) => { };
        Enabled += (sender) => { };
        Disabled += (sender) => { };
    }

    /// <summary>
    /// Any mouse release on either field that lands outside this ability's renderer bounds cancels
    /// the ability.
    /// </summary>
    void CheckMouseUp(Field sender, FieldAimEventArgs e)
    {
        if (!GetComponent<Renderer>().bounds.Contains(e.PositionV))
            Disable();
    }

    /// <summary>
    /// The order matters: the config must be stored before the subclass Enable reads it, and
    /// OnEnabled subscribes to the fields held in that config.
    /// </summary>
    public void Enable(AbilityConfig config)
    {
        _config = config;
        MonoBehelper.Visible(this, true);
        Enable();
        OnEnabled();
    }

    /// <summary>
    /// This is the bot path, so no mouse listeners are attached. T picks the cast; for example,
    /// NormalBot runs NormalCast. Any other Bot type makes the dictionary lookup throw
    /// KeyNotFoundException.
    /// </summary>
    public void CastLike<T>(AbilityConfig config) where T : Bot
    {
        _config = config;
        var dict = new Dictionary<Type, Action>
            {
                { typeof(EasyBot), EasyCast },
                { typeof(NormalBot), NormalCast },
                { typeof(HardBot), HardCast }
            };
        dict[typeof(T)]();
    }

    public event Action<ActiveAbility, AbilityUsedEventArgs> Used;
    public event Action<ActiveAbility> Enabled;
    public event Action<ActiveAbility> Disabled;
    
    protected void OnUsed(AbilityUsedEventArgs args = null)
    {
        _config.SelfField.MouseUp -= CheckMouseUp;
        _config.EnemyField.MouseUp -= CheckMouseUp;
        MonoBehelper.Visible(this, false);
        // Used can receive null args; AbilityManager treats null as an ability that fires no shot
        // right away.
        Used(this, args);
		InGameLocalisation.ChangeTxtSkill ("NoneSkill");
    }

    /// <summary>
    /// The mouse position is clamped to the world rectangle between the two grid corners, with
    /// botright's y as the lower bound. It is then snapped to the grid by converting to a point and
    /// back. With insideMap, the move is undone if any covered point lies beyond the map.
    /// </summary>
    protected void FollowMouse(Point topleft, Point botright, bool insideMap = false)
    {
        var mousePos = Level.MousePosition;
        var field = _config.EnemyField;
        var topLeft = field.PointToVector(topleft);
        var botRight = field.PointToVector(botright);
        float x = Mathf.Clamp(mousePos.x, topLeft.x, botRight.x);
        float y = Mathf.Clamp(mousePos.y, botRight.y, topLeft.y);
        var position = field.VectorToPoint(new Vector3(x, y));
        var cPos = field.PointToVector(position);

        var lastPosition = MonoBehelper.PositionV(this);
        MonoBehelper.PositionV(this, cPos);
        if (insideMap && Area.Any(p => field.BeyondMap(p)))
            MonoBehelper.PositionV(this, lastPosition);
    }

    /// <summary>
    /// Yields every grid point under the renderer bounds, row by row. The world minimum maps to the
    /// larger grid Y, so grid Y runs opposite to world y. For example, botLeft (3,8) and topRight
    /// (6,5) yield 16 points, from (3,5) to (6,8). The query is recomputed on each enumeration.
    /// </summary>
    protected IEnumerable<Point> Area
    {
        get
        {
            var field = _config.EnemyField;
            var rendBounds = GetComponent<Renderer>().bounds;
            var botLeft = field.VectorToPoint(rendBounds.min);
            var topRight = field.VectorToPoint(rendBounds.max);
            for (int i = topRight.Y; i <= botLeft.Y; i++)
                for (int j = botLeft.X; j <= topRight.X; j++)
                    yield return new Point(j, i);
        }
    }
    protected void OnDisabled()
    {
		InGameLocalisation.ChangeTxtSkill ("NoneSkill");
        _config.SelfField.MouseUp -= CheckMouseUp;
        _config.EnemyField.MouseUp -= CheckMouseUp;
        Disabled(this);
    }

    protected void OnEnabled()
    {
        _config.SelfField.MouseUp += CheckMouseUp;
        _config.EnemyField.MouseUp += CheckMouseUp;
        Enabled(this);
    }
}
