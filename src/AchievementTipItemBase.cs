/*
 * Shows one achievement as a popup that fades out on a timer. ShowTip resets the fade state, fills
 * the labels from an AchievementUnit and starts a live timer that Update advances each frame.
 * After m_LiveTime seconds the same timer drives a linear alpha fade over m_FadeTime seconds
 * across the child CanvasRenderers. When the fade completes, state is reset and the stored finish
 * callback is called once and then cleared. ShowView and HideView show the same content without
 * the timer, and subclasses add type-specific filling through DoInit, which Init calls last.
 */
using Protocols;
using System;
using UnityEngine;
using UnityEngine.UI;
public class AchievementTipItemBase : MonoBehaviour
{
    /// <summary>
    /// Fade length in seconds; with the 2-second live time, a tip stays about 3.3 seconds before
    /// the finish callback runs.
    /// </summary>
    private float m_FadeTime = 1.3f;
    private float m_LiveTime = 2f;
    [SerializeField]
    private Text m_TitleTxt;
    [SerializeField]
    private MedalItem m_MedalImg;
    [SerializeField]
    private Text m_ConditionTxt;
    [SerializeField]
    private AchievementType m_AchievementType;
    [SerializeField]
    private Text m_Points;
    [SerializeField]
    private GameObject m_FinishTag;
    /// <summary>
    /// One timer serves both phases: it counts up to m_LiveTime while active, then is zeroed and
    /// counts the fade.
    /// </summary>
    private float m_RunningTime;
    private float m_Percent;
    private bool m_bActive;
    private bool m_bStartDisappear;
    private Action<AchievementTipItemBase> m_FinishAction;
    public AchievementType AchievementType
    {
        get
        {
            return m_AchievementType;
        }
    }
    /// <summary>
    /// Called at the end of Init, after the shared labels are filled, so overrides can rely on them
    /// being set.
    /// </summary>
    public virtual void DoInit(AchievementUnit item)
    {
    }
    public void Init(AchievementUnit item, bool finishTagVisible = false)
    {
        m_MedalImg.Init(item.medalId);
        m_MedalImg.SetViewVisible(true);
        m_TitleTxt.text = item.achievementName;
        // The completed tag shows only when the unit is flagged Completed and the caller asks for
        // it; ShowView passes false and ShowTip passes true.
        m_FinishTag.SetActive(item.flag == EAchievementFlag.Completed && finishTagVisible);
        m_ConditionTxt.text = item.desc;
        m_Points.text = item.rewardPoint.ToString();
        DoInit(item);
    }
    public void ShowView(AchievementUnit item)
    {
        Init(item, false);
        base.gameObject.SetActive(true);
    }

    public void HideView()
    {
        base.gameObject.SetActive(false);
        m_MedalImg.SetViewVisible(false);
    }
    public void ShowTip(Action<AchievementTipItemBase> action, AchievementUnit item)
    {
        // Reset runs first so a reused instance gets alpha 1 back and any fade still in progress
        // is cancelled before the new content appears.
        Reset();
        Init(item, true);
        m_bActive = true;
        // The callback is cleared after its single call, so a later fade cannot report the same
        // item twice.
        m_FinishAction = action;
        base.gameObject.SetActive(true);
    }
    private void Update()
    {
        if (m_bActive)
        {
            m_RunningTime += Time.deltaTime;
            // Phase switch: the timer restarts at zero and the fade flag is set, so the fade block
            // below starts in this same frame.
            if (m_RunningTime >= m_LiveTime)
            {
                m_bStartDisappear = true;
                m_RunningTime = 0f;
                m_bActive = false;
            }
        }
        if (m_bStartDisappear)
        {
            // For example, 0.65 s into the fade gives m_Percent 0.65 / 1.3 = 0.5 and alpha 0.5.
            m_RunningTime += Time.deltaTime;

            m_Percent = m_RunningTime / m_FadeTime;
            if (m_Percent < 1f)
            {
                CanvasRenderer[] components = base.gameObject.GetComponentsInChildren<CanvasRenderer>();
                foreach (CanvasRenderer r in components)
                {
                    r.SetAlpha(this.LinearEase(1f, 0f, m_Percent));
                }
            }
            else
            {
                // Clamped so the final alpha is exactly 0 rather than the value past the end.
                m_Percent = 1f;
                CanvasRenderer renderer = base.GetComponent<CanvasRenderer>();
                renderer.SetAlpha(LinearEase(1f, 0f, m_Percent));
                // Reset sets alpha back to 1 before the callback runs, and this class does not
                // deactivate the object itself.
                Reset();
                if (m_FinishAction != null)
                {
                    m_FinishAction(this);
                    m_FinishAction = null;
                }
            }
        }
    }
    private void Reset()
    {
        m_RunningTime = 0f;
        m_Percent = 0f;
        m_bActive = false;
        m_bStartDisappear = false;
        CanvasRenderer[] components = base.gameObject.GetComponentsInChildren<CanvasRenderer>();
        foreach (CanvasRenderer r in components)
        {
            r.SetAlpha(1f);
        }
    }

    /// <summary>
    /// Mathf.Lerp clamps the percent to 0..1, so the result stays between fFrom and fTo.
    /// </summary>
    private float LinearEase(float fFrom, float fTo, float fPercent)
    {
        return Mathf.Lerp(fFrom, fTo, fPercent);
    }
}
