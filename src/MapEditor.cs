/*
 * Lets the user paint tile ids onto a field loaded from JSON and save it back. LoadMap destroys
 * any shown field, parses the config named in the input text from Fields/, and builds a Field
 * whose cells get the tile for each stored id. Holding the left button then raycasts into the
 * grid, and AssignSelected writes the chosen tile into both the cell and fieldConfig.Tiles.
 * SaveOpenMap writes that same fieldConfig, so edits are recorded only after a map has been
 * loaded.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapEditor : MonoBehaviour
{
    public Text inputTextfield;

    public RectTransform tilesPanel;
    public RectTransform tilePrefab;
    public TilesData tilesData;

    public Field fieldPrefab;
    private FieldConfig fieldConfig;
    private Field fieldHolder;

    TilesData.Tile selectedTile;


    private void Start()
    {
        InitializeTileList();
        // The default selection gets id 0 and the first list entry's sprite.
        selectedTile = new TilesData.Tile(0);
        selectedTile.sprite = tilesData.tiles[0].sprite;
    }

    private void Update()
    {
        // GetMouseButton stays true on every frame the button is held, so dragging paints each
        // cell passed over.
        if (Input.GetMouseButton(0))
        {
            MouseDown();
        }
    }
    private void ClearData()
    {
        if (fieldHolder != null)
        {
            Destroy(fieldHolder.gameObject);
        }
    }
    public void LoadMap()
    {
        ClearData();

        JSONHelper<FieldConfig> helper = new JSONHelper<FieldConfig>();
        fieldConfig = helper.ParseFrom("Fields/" + inputTextfield.text);

        Create(fieldConfig);
    }

    public void SaveOpenMap()
    {
        SaveMap(fieldConfig);
    }

    public void SaveMap(FieldConfig config)
    {
        JSONHelper<FieldConfig> jsonHelper = new JSONHelper<FieldConfig>();
        jsonHelper.Save(config, "Fields/" + inputTextfield.text);
    }

    private void Create(FieldConfig config)
    {
        fieldHolder = Instantiate<Field>(fieldPrefab, Vector3.zero, Quaternion.identity);
        fieldHolder.Grid = Field.GetGrid(fieldHolder, config);
        fieldHolder.transform.position = new Vector3(-7.28f, 4.13f, 0);

        for (int y = 0; y < config.Height; y++)
        {
            for (int x = 0; x < config.Width; x++)
            {

                // Tiles is indexed [row, column], that is [y, x], matching the loop order.
                fieldHolder.Grid[y, x].Tile = tilesData.GetById(config.Tiles[y, x]);
            }
        }

    }

    void InitializeTileList()
    {
        foreach (var tile in tilesData.tiles)
        {
            RectTransform iTile = Instantiate(tilePrefab);
            iTile.GetComponent<MapTile>().Initialize(tile.id, tile.sprite);
            // iTile is declared inside the loop, so each listener captures its own button's
            // MapTile.
            iTile.GetComponent<Button>().onClick.AddListener(() => SelectTile(iTile.GetComponent<MapTile>()));
            iTile.transform.SetParent(tilesPanel, false);
        }
    }
    public void SelectTile(MapTile mapTile)
    {
        selectedTile.id = mapTile.ID;
        selectedTile.sprite = mapTile.Sprite;
    }

    void AssignSelected(Cell targetCell)
    {
        targetCell.Tile = selectedTile;
        // Storing the id in fieldConfig is what SaveMap later writes; the cell's sprite alone
        // would not be saved.
        fieldConfig.Tiles[targetCell.PositionP.Y, targetCell.PositionP.X] = (short)targetCell.Tile.id;
    }

    void MouseDown()
    {
        if (Input.touches.Length > 1)
        {
            return;
        }

        Vector2 rayPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        RaycastHit2D hit = Physics2D.Raycast(rayPos, Vector2.zero);

        if (hit.collider != null && hit.collider.GetComponent<Cell>())
        {
            AssignSelected(hit.collider.GetComponent<Cell>());
        }
    }


}
