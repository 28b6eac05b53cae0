using UnityEngine;

public delegate void TweenFinishCB();

/// <summary>
/// Scales its object from the scale it had to a target over a duration, then calls back once.
/// </summary>
public class TweenScale : MonoBehaviour
{
    private Vector3 m_From;
    private Vector3 m_To;
    private float m_Duration;
    private float m_Time;
    private TweenFinishCB m_OnFinish;

    public static TweenScale Tween(GameObject go, Vector3 to, EaseType ease, LoopType loop, float duration, TweenFinishCB onFinish)
    {
        TweenScale tween = go.GetComponent<TweenScale>();
        if (tween == null)
        {
            tween = go.AddComponent<TweenScale>();
        }
        tween.m_From = go.transform.localScale;
        tween.m_To = to;
        tween.m_Duration = duration;
        tween.m_Time = 0;
        tween.m_OnFinish = onFinish;
        tween.enabled = true;
        return tween;
    }

    void Update()
    {
        m_Time += Time.deltaTime;
        float t = Mathf.Clamp01(m_Time / m_Duration);
        transform.localScale = Vector3.Lerp(m_From, m_To, t);
        if (t >= 1f)
        {
            enabled = false;
            if (m_OnFinish != null)
            {
                m_OnFinish();
            }
        }
    }
}
