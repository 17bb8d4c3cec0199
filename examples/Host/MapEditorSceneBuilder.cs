// The start's map editor scene ("MapEditor"): MapEditor with its name input, tiles panel, tile
// template (MapTile, Image, Button, child Text), tiles data and field template, and the load and
// save buttons.
using UnityEngine;

namespace Host
{
	public static class MapEditorSceneBuilder
	{
		public static void Build()
		{
			Kit.Camera();
			var canvas = Kit.Obj("Canvas");
			var editor = Kit.Obj("MapEditor").AddComponent<MapEditor>();
			editor.tilesData = Kit.Tiles();
			editor.fieldPrefab = Kit.FieldTemplate();
			editor.inputTextfield = Kit.Text("MapNameInput", canvas);
			editor.tilesPanel = Kit.Obj("TilesPanel", canvas).AddComponent<RectTransform>();
			var tile = Kit.Button("Tile", null, null);
			tile.gameObject.AddComponent<MapTile>();
			Kit.Label(tile, "TileIdTxt");
			editor.tilePrefab = Kit.Template(tile.GetComponent<RectTransform>());
			Kit.Button("LoadMapBtn", canvas, editor.LoadMap);
			Kit.Button("SaveMapBtn", canvas, editor.SaveOpenMap);
		}
	}
}
