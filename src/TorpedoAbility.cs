/*
 * Fires a torpedo along one row of the enemy field. For the computer, GenerateShotLines builds one
 * list of shootable cells per row in the Y range of _config.Handler.Bounds and drops rows with
 * none left. Easy takes a random row, normal the row with the most shootable cells, and hard the
 * row whose shootable cells reach farthest right. Shots are always ordered from right to left. The
 * player drags the launcher along column -1, and on release the whole row at its height becomes
 * Results and is fired.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

public class TorpedoAbility : ActiveAbility
{
    /// <summary>
    /// Set in Enable, which uses its last point to place the launcher at the bottom of the range.
    /// </summary>
    private List<Point> handlerBounds;

    protected override void NormalCast()
    {
        var lines = GenerateShotLines();

        if (lines.Length == 0)
        {
            OnDisabled();
            return;
        }

        // Example: rows with 4, 7 and 7 shootable cells give the first row with 7, since the
        // stable sort keeps ties in row order.
        var choice = lines.OrderByDescending(line => line.Count).First();

        // Sorting by descending X makes the shots run from the right edge toward column 0.
        var result = choice.OrderByDescending(p => p.X);

        OnUsed(new AbilityUsedEventArgs(_config.EnemyField, c => c.HasMine || c.HasShip, result));
    }

    /// <summary>
    /// Выдает массив списков со всеми линиями обстрела
    /// </summary>
    private List<Point>[] GenerateShotLines()
    {
        // получить границы игрока
        var handlerBounds = _config.Handler.Bounds;
        // The last bound is taken as the lowest row and the first as the highest. Bounds at Y=3
        // and Y=6 give four lines, for rows 3 to 6.
        var lowerY = handlerBounds.Last().Y;
        var higherY = handlerBounds.First().Y;

        // создать массив списков с длинной равной высоте обстрела
        var shotLines = new List<Point>[higherY - lowerY + 1];

        Field enemy = _config.EnemyField;
        int enemyWidth = enemy.Width;

        // провести координаты вдоль поля 
        // и записать их во все списки
        for (int i = 0; i < shotLines.Length; i++)
        {
            Point leftFire = new Point(0, lowerY + i);
            Point rightFire = new Point(enemyWidth - 1, lowerY + i);

            var lineRange = Point.PointsBetween(leftFire, rightFire);
            shotLines[i] = lineRange.Where(p => enemy.PointToCell(p).SupportsShot).ToList();
        }

        // A zero-length result means no row in range has a shootable cell, and every cast then
        // disables the ability.
        return shotLines.Where(line => line.Count > 0).ToArray();
    }

    protected override void EasyCast()
    {
        var shotLines = GenerateShotLines();

        if (shotLines.Length == 0)
        {
            OnDisabled();
            return;
        }

        var choice = shotLines.Random().OrderByDescending(p => p.X);

        OnUsed(new AbilityUsedEventArgs(_config.EnemyField, c => c.HasMine || c.HasShip, choice));
    }

    protected override void HardCast()
    {
        var shotLines = GenerateShotLines();

        if (shotLines.Length == 0)
        {
            OnDisabled();
            return;
        }

        // сортируем линии по макс длинне
        var choice = shotLines.OrderByDescending(line => line.Max(p => p.X)).First();

        var result = choice.OrderByDescending(p => p.X);

        OnUsed(new AbilityUsedEventArgs(_config.EnemyField, c => c.HasMine || c.HasShip, result));
    }

    public override void Enable()
    {
        handlerBounds = _config.Handler.Bounds;
        var lowerY = handlerBounds.Last().Y;
        // X=-1 places the launcher one cell left of the field, on the lowest row of the handler
        // bounds.
        var botLeft = new Point(-1, lowerY);
        this.PositionV(_config.EnemyField.PointToVector(botLeft));
        InGameLocalisation.SkillText.text = Localisation.GetString("Torpedo");
        ActiveAbility.currAbility = gameObject.name;
    }

    public override void Disable()
    {
        OnDisabled();
    }

    void OnMouseDrag()
    {
        // The launcher is held at X=-1 and can only move vertically, between rows 0 and 9.
        FollowMouse(new Point(-1, 0), new Point(-1, 9), false);
    }

    private void OnMouseUp()
    {
        if (InGameController.permissionCollider)
        {
            if (CheckField())
            {
                OnUsed(new AbilityUsedEventArgs(_config.EnemyField, c => c.HasMine || c.HasShip, this.Results));
                if (SoundScript._voiceOnOff) ButtonClickedSound.TorpedoSound.Play();
                return;
            }
            Disable();
        }
    }

    private bool CheckField()
    {
        this.Results = new List<Point>();
        // The row comes from the first point of Area. Every column from 0 to Width-1 is added
        // without checking SupportsShot, unlike the computer's lines.
        int row = Area.First().Y;
        int count = _config.EnemyField.Width;

        for (int i = 0; i < count; i++)
        {
            Results.Add(new Point(i, row));
        }

        return true;
    }

    public List<Point> Results { get; private set; }
}
