using UnityEngine;

/// <summary>
/// Scales a GameObject from its current scale to a target (see TweenVector3); Deactive stops it and
/// puts back the scale it started from.
/// </summary>
public class TweenScale : TweenVector3
{
    private Vector3 m_Start;

    public static TweenScale Tween(GameObject go, Vector3 to, EaseType easeType, LoopType loopType, float duration, TweenFinishCB onFinish = null)
    {
        TweenScale tween = Tween<TweenScale>(go, to, true, loopType, duration, onFinish);
        tween.m_Start = go.transform.localScale;
        return tween;
    }

    public static void Deactive(GameObject go)
    {
        TweenScale tween = go.GetComponent<TweenScale>();
        if (tween != null)
        {
            tween.enabled = false;
            go.transform.localScale = tween.m_Start;
        }
    }

    protected override Vector3 Value
    {
        get { return transform.localScale; }
        set { transform.localScale = value; }
    }
}
