// The start's small helpers for the shapes the scene builders repeat: an object, a panel, a
// button, a text, a sprite object, a template, a blank sprite, the camera, the field template and
// the tiles data.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Host
{
	public static class Kit
	{
		/// <summary>Tag of the panel-like objects that `show` lists besides the Panel behaviours.</summary>
		public const string PanelTag = "Panel";

		public static GameObject Obj(string name, GameObject parent = null, bool active = true)
		{
			var go = new GameObject(name);
			if (parent != null)
				go.transform.SetParent(parent.transform, false);
			go.SetActive(active);
			return go;
		}

		/// <summary>A panel-like object (listed by `show` while active), hidden at first unless told.</summary>
		public static GameObject Panel(string name, GameObject parent, bool active = false)
		{
			var go = Obj(name, parent, active);
			go.tag = PanelTag;
			return go;
		}

		/// <summary>A Panel behaviour of the given Type on a new hidden object.</summary>
		public static T Panel<T>(string name, GameObject parent, Panels type) where T : global::Panel
		{
			var panel = Obj(name, parent, false).AddComponent<T>();
			panel.Type = type;
			return panel;
		}

		public static Button Button(string name, GameObject parent, UnityAction onClick)
		{
			var go = Obj(name, parent);
			go.AddComponent<Image>().sprite = Blank(name);
			var button = go.AddComponent<Button>();
			if (onClick != null)
				button.onClick.AddListener(onClick);
			return button;
		}

		public static Text Text(string name, GameObject parent, string text = "")
		{
			var t = Obj(name, parent).AddComponent<Text>();
			t.text = text;
			return t;
		}

		public static Text Label(Component button, string name)
		{
			return Text(name, button.gameObject);
		}

		public static Image Image(string name, GameObject parent)
		{
			var image = Obj(name, parent).AddComponent<Image>();
			image.sprite = Blank(name);
			return image;
		}

		/// <summary>An object with a SpriteRenderer whose local bounds (and collider, if asked) are the given box.</summary>
		public static SpriteRenderer Sprite(string name, GameObject parent, Vector2 centre, Vector2 size, bool collider)
		{
			var go = Obj(name, parent);
			var sr = go.AddComponent<SpriteRenderer>();
			sr.sprite = Blank(name);
			sr.localBounds = new Bounds(centre, size);
			if (collider)
			{
				var box = go.AddComponent<BoxCollider2D>();
				box.offset = centre;
				box.size = size;
			}
			return sr;
		}

		public static T Template<T>(T component) where T : Component
		{
			Engine.MakePrefab(component.gameObject);
			return component;
		}

		public static Sprite Blank(string name)
		{
			var sprite = new Sprite();
			sprite.name = name;
			return sprite;
		}

		public static Camera Camera()
		{
			var go = Obj("Main Camera");
			go.tag = "MainCamera";
			return go.AddComponent<Camera>();
		}

		/// <summary>The Field template with its Cell template: a cell is a Cell, a SpriteRenderer and a 0.75 box collider.</summary>
		public static Field FieldTemplate()
		{
			var cell = Sprite("Cell", null, Vector2.zero, new Vector2(0.75f, 0.75f), true).gameObject.AddComponent<Cell>();
			var field = Obj("Field").AddComponent<Field>();
			field.CellPrefab = Template(cell);
			return Template(field);
		}

		/// <summary>Tiles 0 (sea) and 1 (island) with blank sprites.</summary>
		public static TilesData Tiles()
		{
			var data = Obj("TilesData").AddComponent<TilesData>();
			data.tiles = new List<TilesData.Tile>();
			foreach (var name in new[] { "Sea", "Island" })
			{
				var tile = new TilesData.Tile(data.tiles.Count);
				tile.sprite = Blank(name);
				data.tiles.Add(tile);
			}
			return data;
		}
	}
}
