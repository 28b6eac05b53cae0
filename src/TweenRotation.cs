/*
 * Tweens a transform's Euler angles through TweenVector3's Value property, in local or world space
 * as m_Local says.
 */
using UnityEngine;

public class TweenRotation : TweenVector3
{
    public static TweenRotation Tween(GameObject go, Vector3 to, bool local, EaseType easeType, LoopType loopType, float duration, TweenFinishCB onFinish)
    {
        return Tween<TweenRotation>(go, to, local, loopType, duration, onFinish);
    }

    protected override Vector3 Value
    {
        // Unity reports these angles in the 0 to 360 range, so a tween's start value is in that
        // range whatever angles were set before.
        get { return m_Local ? transform.localEulerAngles : transform.eulerAngles; }
        set
        {
            if (m_Local)
            {
                transform.localEulerAngles = value;
            }
            else
            {
                transform.eulerAngles = value;
            }
        }
    }
}
