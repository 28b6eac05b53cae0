using UnityEngine;

/// <summary>
/// Scales an object between its scale at the start and a target, one way per duration; a
/// ping-pong loop runs while the component is enabled and never finishes.
/// </summary>
public class TweenScale : MonoBehaviour
{
    private Vector3 m_From;
    private Vector3 m_To;
    private float m_Duration;
    private float m_Time;

    public static TweenScale Tween(GameObject go, Vector3 to, EaseType easeType, LoopType loopType, float duration, TweenFinishCB finishCB)
    {
        TweenScale tween = go.GetComponent<TweenScale>() ?? go.AddComponent<TweenScale>();
        tween.m_From = go.transform.localScale;
        tween.m_To = to;
        tween.m_Duration = duration;
        tween.m_Time = 0f;
        tween.enabled = true;
        return tween;
    }

    private void Update()
    {
        m_Time += Time.deltaTime;
        transform.localScale = Vector3.Lerp(m_From, m_To, Mathf.PingPong(m_Time / m_Duration, 1f));
    }
}
