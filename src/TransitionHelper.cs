/*
 * Extension methods that move or turn a component's object over several frames with coroutines. If
 * the object is inactive, they snap it into place at once.
 */
using UnityEngine;
using System.Collections;

public static class TransitionHelper
{
    public static void SmoothMove(this MonoBehaviour obj, Vector3 destination, TransitionConfig tc)
    {
        // Speed is in units per second: tc.Speed if it is set, otherwise the distance divided by
        // tc.Time. For example, 5 units over 500 ms gives 5 / 500 * 1000 = 10 units per second.
        float moveSpeed = tc.Speed ?? (obj.transform.position - destination).magnitude /
                          (float)tc.Time.TotalMilliseconds * 1000;
        if (obj.Visible())
        {
            // Stops every coroutine on the component, so a running move or rotation ends early and
            // never runs its callback.
            obj.StopAllCoroutines();
            obj.StartCoroutine(MoveFunc(obj, destination, moveSpeed));
        }
        else
        {
            obj.transform.position = destination;
        }
    }
    static IEnumerator MoveFunc(MonoBehaviour obj, Vector3 destination, float speed)
    {
        // MoveTowards never overshoots, so the last step lands exactly on the destination and the
        // 0.01 check ends the loop.
        while ((obj.transform.position - destination).magnitude > 0.01f)
        {
            obj.transform.position =
                Vector3.MoveTowards(
                    obj.transform.position,
                    destination,
                    Time.deltaTime * speed);
            yield return null;
        }
    }
    public static void SmoothRotate(this MonoBehaviour obj, Vector3 destination, TransitionConfig tc, System.Action callback = null)
    {
        float moveSpeed = tc.Speed ?? (obj.transform.position - destination).magnitude /
                          (float)tc.Time.TotalMilliseconds * 1000;

        if (obj.Visible())
        {
            obj.StopAllCoroutines();
            obj.StartCoroutine(RotateFunc(obj, destination, moveSpeed, callback));
        }
        else
        {
            var dir = destination - obj.transform.position;
            // Subtracting 90 degrees turns the object's local up toward the destination. For
            // example, a target straight to the right gives atan2 0 and an angle of -90.
            var angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg - 90;
            obj.transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);

            if (callback != null)
            {
                callback();
            }
        }
    }
    static IEnumerator RotateFunc(MonoBehaviour obj, Vector3 destination, float speed, System.Action callback)
    {
        var dir = destination - obj.transform.position;
        var angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg - 90;
        var from = obj.transform.rotation;
        var rot = 0f;
        // Advances a fixed 0.05 of the way each frame, so the turn spans about twenty frames. The
        // final assignment then sets the exact angle before the callback runs.
        while (rot <= 1f)
        {
            obj.transform.rotation = Quaternion.Lerp(from, Quaternion.AngleAxis(angle, Vector3.forward), rot);
            rot += 0.05f;
            yield return null;
        }
        obj.transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
        if (callback != null)
        {
            callback();
        }
    }
}
