/*
 * Tweens a transform's position through TweenVector3's Value property, in local or world space as
 * m_Local says.
 */
using UnityEngine;

public class TweenPosition : TweenVector3
{
    public static TweenPosition Tween(GameObject go, Vector3 to, bool local, EaseType easeType, LoopType loopType, float duration, TweenFinishCB onFinish)
    {
        return Tween<TweenPosition>(go, to, local, loopType, duration, onFinish);
    }

    protected override Vector3 Value
    {
        // The getter and setter use the same space, so a tween started in local space stays local.
        get { return m_Local ? transform.localPosition : transform.position; }
        set
        {
            if (m_Local)
            {
                transform.localPosition = value;
            }
            else
            {
                transform.position = value;
            }
        }
    }
}
