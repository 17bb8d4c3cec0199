/*
 * One square of a Field, with a 2D collider on its object. It knows its grid point, whether it is
 * in the map, whether it can still be shot, the ship or mine on it and its tile, whose sprite it
 * shows. Releasing the mouse on it raises its field's MouseUp while input is permitted.
 */
using UnityEngine;

public class Cell : MonoBehaviour
{
    private TilesData.Tile _tile;

    public Field Field { get; set; }
    public Point PositionP { get; set; }
    public bool InMap { get; set; }
    public bool SupportsShot { get; set; }
    public bool HasMine { get; set; }
    public Ship Ship { get; set; }

    public bool HasShip
    {
        get { return Ship != null; }
    }

    public TilesData.Tile Tile
    {
        get { return _tile; }
        set
        {
            _tile = value;
            GetComponent<SpriteRenderer>().sprite = value.sprite;
        }
    }

    void OnMouseUp()
    {
        if (InGameController.permissionCollider)
            Field.OnCellMouseUp(this);
    }
}
