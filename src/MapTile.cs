/*
 * Palette button that remembers one tile id and sprite; Initialize also shows the sprite on its
 * Image and the id in its child Text.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapTile : MonoBehaviour
{
    int id;
    Sprite sprite;

    public void Initialize(int id, Sprite sprite)
    {
        this.id = id;
        this.sprite = sprite;

        GetComponent<Image>().sprite = sprite;
        GetComponentInChildren<Text>().text = id.ToString();
    }

    public int ID
    {
        get
        {
            return id;
        }

        set
        {
            id = value;
        }
    }

    public Sprite Sprite
    {
        get
        {
            return sprite;
        }

        set
        {
            sprite = value;
        }
    }
}
