/*
 * Fills one row of the reward list with an achievement's name, medal and rewards, and lets the
 * player jump to that achievement. ShowView stores the id and callback that OnClickGo later passes
 * the id to. Only achievements flagged EAF_IsGot get an enabled Go button; any other flag shows a
 * disabled "All_Complete" label.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class AchievementRewardItem : MonoBehaviour
{
    [SerializeField]
    private AchievementRewardGroup m_RewardGroup;
    [SerializeField]
    private Button m_GoButton;
    [SerializeField]
    private Text m_ButtonText;
    [SerializeField]
    private MedalItem m_MedalImg;
    [SerializeField]
    private Text m_AchivementName;
    /// <summary>
    /// Set by ShowView; while it is null, OnClickGo does nothing.
    /// </summary>
    private System.Action<int> m_Action;
    private int m_AchievementId;

    public void ShowView(AchievementUnit unit, Action<int> action)
    {
        m_AchievementId = unit.achievementId;
        m_Action = action;
        m_AchivementName.text = unit.achievementName;
        m_MedalImg.Init(unit.medalId);
        m_MedalImg.SetViewVisible(true);
        m_RewardGroup.ShowGroup(unit.rewards);
        if (unit.flag == Protocols.EAchievementFlag.EAF_IsGot)
        {
            m_GoButton.interactable = true;
            m_ButtonText.text = SystemTips.GetTipsContent("Activity_Go");
        }
        else
        {
            m_GoButton.interactable = false;
            m_ButtonText.text = SystemTips.GetTipsContent("All_Complete");
        }         
        gameObject.SetActive(true);
    }

    /// <summary>
    /// SetViewVisible(false) also releases the medal's atlas and hides its icon.
    /// </summary>
    public void HideView()
    {
        m_RewardGroup.HideGroup();
        gameObject.SetActive(false);
        m_MedalImg.SetViewVisible(false);
    }

    public void OnClickGo()
    {
        if (m_Action != null)
        {
            m_Action(m_AchievementId);
        }
    }
}
