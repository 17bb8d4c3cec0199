/*
 * Keeps a static list of placed marks, which is reset on every Level.Load. New marks are created
 * from prefabs chosen by MarkType.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class Marker: MonoBehaviour
{
    public List<Mark> markTypes;
    private static List<Mark> marks;
    static Marker()
    {
        Level.Load += () =>
            {
                marks = new List<Mark>();
            };
    }

    public void Erase(Func<Mark, bool> predicate)
    {
        var found = marks.Where(predicate);
        foreach (var m in found)
        {
            m.Visible(false);
        }

        marks = marks.Except(found).ToList();
    }

    public void SetMark(MarkType mt, Vector3 v, bool isVisible = true)
    {
        Func<Vector3, Vector3, bool> samePos = (v1, v2) => v1.x.Equals(v2.x) && v1.y.Equals(v2.y);
        // Replaces any mark at the same x and y, compared by exact float match with z ignored.
        // Marks flagged Mine or Wound are kept and stay beneath the new one.
        Erase(m => samePos(m.PositionV(), v) && !(m.Mine || m.Wound));
        // Single throws unless exactly one prefab has this type.
        var prefab = markTypes.Single(m => m.Type.Equals(mt));
        var mark = Instantiate(prefab, v, Quaternion.identity);
        mark.Visible(isVisible);
        
        marks.Add(mark);
    }
}
