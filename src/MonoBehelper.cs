/*
 * Extension shorthands for a component's GameObject active flag and transform position, where the
 * setters return the value passed in. Visible reads activeSelf, so a child of an inactive parent
 * still reports true.
 */
using UnityEngine;

public static class MonoBehelper
{
    public static bool Visible(this MonoBehaviour obj)
    {
        return obj.gameObject.activeSelf;
    }

    public static bool Visible(this MonoBehaviour obj, bool val)
    {
        obj.gameObject.SetActive(val);
        return val;
    }

    public static void ToggleVisibility(this MonoBehaviour obj)
    {
        obj.gameObject.SetActive(!obj.gameObject.activeSelf);
    }
    public static Vector3 PositionV(this MonoBehaviour obj)
    {
        return obj.transform.position;
    }
    public static Vector3 PositionV(this MonoBehaviour obj, Vector3 val)
    {
        obj.transform.position = val;
        return val;
    }
}
