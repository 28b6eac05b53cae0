using UnityEngine;

/// <summary>
/// Base of tweens of one Vector3 of a transform (local or world space): from its value to a target
/// over a duration, once (then the callback) or back and forth. A new Tween on the same object
/// replaces the running one.
/// </summary>
public abstract class TweenVector3 : MonoBehaviour
{
    private Vector3 m_From;
    private Vector3 m_To;
    protected bool m_Local;
    private LoopType m_LoopType;
    private float m_Duration;
    private float m_Elapsed;
    private TweenFinishCB m_OnFinish;

    protected abstract Vector3 Value { get; set; }

    protected static T Tween<T>(GameObject go, Vector3 to, bool local, LoopType loopType, float duration, TweenFinishCB onFinish) where T : TweenVector3
    {
        T tween = go.GetComponent<T>();
        if (tween == null)
        {
            tween = go.AddComponent<T>();
        }
        tween.m_Local = local;
        tween.m_From = tween.Value;
        tween.m_To = to;
        tween.m_LoopType = loopType;
        tween.m_Duration = duration;
        tween.m_Elapsed = 0f;
        tween.m_OnFinish = onFinish;
        tween.enabled = true;
        return tween;
    }

    private void Update()
    {
        m_Elapsed += Time.deltaTime;
        float t = Mathf.Clamp01(m_Elapsed / m_Duration);
        Value = Vector3.Lerp(m_From, m_To, t);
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
