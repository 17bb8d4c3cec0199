/*
 * Lays mines on the owner's own field. Each mine sets the cell's HasMine flag and draws a Mine
 * mark. Bots drop three mines at random free cells in the 5x5 square around the ship's
 * NthBodyPoint(1). Players click cells until MinesCount mines are placed.
 */
using System;
using System.Linq;
using UnityEngine;

public class MinesAbility : ActiveAbility
{
    public Mark Mark;
    public int MinesCount;

    private int _minesLeft;

    protected override void EasyCast()
    {
        var central = _config.Handler.NthBodyPoint(1);
        var randomZoneStart = central.Add(-2, -2);
        var randomZoneEnd = central.Add(2, 2);
        var zone = Point.PointsBetween(randomZoneStart, randomZoneEnd);
        var field = _config.SelfField;
        var possiblePos = zone.Where(p => !(field.BeyondMap(p) || field.PointToCell(p).HasShip)).ToList();

        _minesLeft = 3;
        // The pre-decrement runs the body three times (_minesLeft 2, 1, 0), and each chosen point
        // is removed so no cell is mined twice.
        while (--_minesLeft >= 0)
        {
            var index = UnityEngine.Random.Range(0, possiblePos.Count);
            var randomPoint = possiblePos[index];
            field.PointToCell(randomPoint).HasMine = true;
            var randomVector = field.PointToVector(randomPoint);
            Level.Marker.SetMark(MarkType.Mine, randomVector, false);
            possiblePos.RemoveAt(index);
        }

        OnUsed(null);
    }

    protected override void NormalCast()
    {
        EasyCast();
    }

    protected override void HardCast()
    {
        EasyCast();
    }

    public override void Disable()
    {
        OnDisabled();
    }

    public override void Enable()
    {
        // When some but not all mines have been placed, enabling again completes the ability as
        // used instead of restarting it.
        if (_minesLeft > 0 && _minesLeft < MinesCount)
        {
            OnUsed(null);
            return;
        }
        var bounds = _config.Handler.Bounds.Select(p => _config.SelfField.PointToVector(p));
        // The marker is centred between the world positions of the ship's first and last bound
        // points.
        MonoBehelper.PositionV(this, (bounds.First() + bounds.Last()) / 2);
        _minesLeft = MinesCount;
		InGameLocalisation.SkillText.text = Localisation.GetString ("Mines");
        ActiveAbility.currAbility = gameObject.name;
    }

    void OnMouseDown()
    {
        if (InGameController.permissionCollider)
        {
            var field = _config.SelfField;
            var aimed = field.VectorToPoint(Level.MousePosition);
            // A click beyond the map cancels the ability.
            if (field.BeyondMap(aimed))
            {
                Disable();
                return;
            }

            var aimedCell = field.PointToCell(aimed);

            // Occupied cells are ignored, and the ability stays active for the next click.
            if (aimedCell.HasMine || aimedCell.HasShip)
                return;

            var aimedVector = field.PointToVector(aimed);
            Level.Marker.SetMark(MarkType.Mine, aimedVector, true);
			if (SoundScript._voiceOnOff)
				ButtonClickedSound.MinesSound.Play();
            aimedCell.HasMine = true;

            
            // With MinesCount 3, the third valid click brings the count to 0 and fires OnUsed.
            if (--_minesLeft <= 0)
                OnUsed(null);
        }
    }
}
