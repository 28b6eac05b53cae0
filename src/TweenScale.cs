using UnityEngine;

/// <summary>
/// Scales a GameObject from its current scale to a target over a duration, once (then the
/// callback) or back and forth. A new Tween on the same object replaces the running one.
/// </summary>
public class TweenScale : MonoBehaviour
{
    private Vector3 m_Start;
    private Vector3 m_From;
    private Vector3 m_To;
    private LoopType m_LoopType;
    private float m_Duration;
    private float m_Elapsed;
    private TweenFinishCB m_OnFinish;

    public static TweenScale Tween(GameObject go, Vector3 to, EaseType easeType, LoopType loopType, float duration, TweenFinishCB onFinish = null)
    {
        TweenScale tween = go.GetComponent<TweenScale>();
        if (tween == null)
        {
            tween = go.AddComponent<TweenScale>();
        }
        tween.m_Start = go.transform.localScale;
        tween.m_From = go.transform.localScale;
        tween.m_To = to;
        tween.m_LoopType = loopType;
        tween.m_Duration = duration;
        tween.m_Elapsed = 0f;
        tween.m_OnFinish = onFinish;
        tween.enabled = true;
        return tween;
    }

    // Stops the object's tween and puts back the scale it started from.
    public static void Deactive(GameObject go)
    {
        TweenScale tween = go.GetComponent<TweenScale>();
        if (tween != null)
        {
            tween.enabled = false;
            go.transform.localScale = tween.m_Start;
        }
    }

    private void Update()
    {
        m_Elapsed += Time.deltaTime;
        float t = Mathf.Clamp01(m_Elapsed / m_Duration);
        transform.localScale = Vector3.Lerp(m_From, m_To, t);
        if (t < 1f)
        {
            return;
        }
        if (m_LoopType == LoopType.Pingpong)
        {
            Vector3 from = m_From;
            m_From = m_To;
            m_To = from;
            m_Elapsed = 0f;
            return;
        }
        enabled = false;
        if (m_OnFinish != null)
        {
            m_OnFinish();
        }
    }
}
