/*
 * Tween adds or reuses one TweenSize per object. It captures the current sizeDelta as the start,
 * resets the clock and enables the component. Update then moves sizeDelta toward the target each
 * frame and disables itself at the end. Deactive stops it where it is.
 */
using UnityEngine;

/// <summary>
/// Resizes its RectTransform from the size it had to a target over a duration.
/// </summary>
public class TweenSize : MonoBehaviour
{
    private Vector2 m_From;
    private Vector2 m_To;
    private float m_Duration;
    private float m_Time;

    public static TweenSize Tween(GameObject go, Vector2 to, EaseType ease, LoopType loop, float duration)
    {
        TweenSize tween = go.GetComponent<TweenSize>();
        if (tween == null)
        {
            tween = go.AddComponent<TweenSize>();
        }
        tween.m_From = go.GetComponent<RectTransform>().sizeDelta;
        tween.m_To = to;
        tween.m_Duration = duration;
        tween.m_Time = 0;
        tween.enabled = true;
        return tween;
    }

    public static void Deactive(GameObject go)
    {
        TweenSize tween = go.GetComponent<TweenSize>();
        if (tween != null)
        {
            tween.enabled = false;
        }
    }

    void Update()
    {
        m_Time += Time.deltaTime;
        // For example, 0.25 s into a 1 s tween, t is 0.25 and the size is a quarter of the way to
        // the target. A zero duration jumps straight to the target on the first frame that has
        // elapsed time.
        float t = Mathf.Clamp01(m_Time / m_Duration);
        GetComponent<RectTransform>().sizeDelta = Vector2.Lerp(m_From, m_To, t);
        if (t >= 1f)
        {
            enabled = false;
        }
    }
}
