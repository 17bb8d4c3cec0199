/// <summary>
/// Grid and Tiles of one field; Width is Grid's second dimension and Height its first.
/// </summary>
public struct FieldConfig
{
    public short[,] Grid;
    public short[,] Tiles;

    public int Width
    {
        get
        {
            return Grid.GetLength(1);
        }
    }

    public int Height
    {
        get
        {
            return Grid.GetLength(0);
        }
    }
}
