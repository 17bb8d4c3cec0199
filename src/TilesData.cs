/*
 * Editable list of tile sprites keyed by integer id, used to resolve the ids stored in field
 * configs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TilesData : MonoBehaviour
{
    [Serializable]
    public class Tile
    {
        public Sprite sprite;
        public int id = 0;

        public Tile(int id)
        {
            this.id = id;
        }
    }

    public List<Tile> tiles;

    public void AddTile()
    {
        tiles.Add(new Tile(CreateID()));
    }

    public void RemoveTile(Tile tile)
    {
        tiles.Remove(tile);
    }

    int CreateID()
    {
        int maxId = 0;
        foreach (var item in tiles)
        {
            if (item.id > maxId)
            {
                maxId = item.id;
            }
        }
        // The next id is one above the current maximum, counting from 0: ids {0, 3, 1} give 4, and
        // an empty list gives 1.
        return maxId + 1;
    }

    public void Sort()
    {
        for (int index = 0; index < tiles.Count; index++)
        {
            // Renumbers ids to list positions, so they become 0 to Count-1.
            tiles[index].id = index;
        }
    }

    public Tile GetById(int id)
    {
        // Unknown ids fall back to the first tile, so the list must not be empty; with duplicate
        // ids the last match wins.
        Tile result = tiles[0];
        foreach (var item in tiles)
        {
            if (item.id == id)
            {
                result = item;
            }
        }
        return result;
    }
}
