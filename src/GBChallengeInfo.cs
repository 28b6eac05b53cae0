/*
 * Shows the player's own dance-group war summary from a WarMainUIDGBaseInfo: resource level icon,
 * group badge and name, score progress, remaining challenges, score and occupied-stage flags. A
 * null info, or a group id of 0 or below, hides these parts and clears the name and progress
 * instead. In every case the panel itself ends up active.
 */
using UnityEngine;
using UnityEngine.UI;
using Protocols;

/// <summary>
/// 挑战信息
/// </summary>
public class GBChallengeInfo : MonoBehaviour 
{
    [SerializeField]
    MyProgress m_MyProgress;

    [SerializeField]
    Text m_GuildName;

    [SerializeField]
    Image m_GuildIcon;

    [SerializeField]
    Image m_ResourecePhase;
    [SerializeField]
    Sprite[] m_ResourceLevelSprites;

    /// <summary>
    /// 积分
    /// </summary>
    [SerializeField]
    Text m_StarQuantity;

    [SerializeField]
    Text m_ChallengeTimes;

    [SerializeField]
    GBOccupyFlagLayout m_FlagLayout;

    public void ShowView(WarMainUIDGBaseInfo info)
    {
        // A null info or non-positive group id counts as having no group.
        if (info == null || info.groupId <= 0)
        {
            m_ResourecePhase.gameObject.SetActive(false);
            m_GuildIcon.gameObject.SetActive(false);
            m_GuildName.text = string.Empty;
            // Resets the progress display to 0 of 0.
            m_MyProgress.Init(0, 0);
            m_ChallengeTimes.gameObject.SetActive(false);
            m_StarQuantity.gameObject.SetActive(false);
            m_FlagLayout.gameObject.SetActive(false);
           
        }
        else
        {
            // Levels 1 to 5 use sprite level-1, for example level 3 uses index 2. Level 0 or below
            // hides the icon, and any level above 5 uses the last sprite in the array.
            if (info.resourceLevel <= 0)
            {
                m_ResourecePhase.gameObject.SetActive(false);
            }
            else if (info.resourceLevel > 0 && info.resourceLevel <= 5)
            {
                m_ResourecePhase.gameObject.SetActive(true);
                m_ResourecePhase.sprite = m_ResourceLevelSprites[info.resourceLevel - 1];
            }
            else
            {
                m_ResourecePhase.gameObject.SetActive(true);
                m_ResourecePhase.sprite = m_ResourceLevelSprites[m_ResourceLevelSprites.Length - 1];
            }

            m_GuildIcon.gameObject.SetActive(true);
            // Badge values are treated as one-based, so badge 1 requests index 0.
            m_GuildIcon.sprite = CommonUI.Instance.GetGuildBadge(info.badge - 1);
            m_GuildName.text = info.groupName;
            m_MyProgress.Init(info.score, info.maxScore);

            m_ChallengeTimes.gameObject.SetActive(true);
            int total = info.totalChallengeTimes;
            int cur = info.curChallengeTimes;
            // The used count is capped at the total so the remaining count never goes below zero:
            // with total 5 and cur 7 the label reads 0/5.
            cur = Mathf.Min(cur, total);
            m_ChallengeTimes.text = (total - cur) + "/" + total;

            m_StarQuantity.gameObject.SetActive(true);
            // The same score drives both the progress bar and this label.
            m_StarQuantity.text = info.score.ToString();

            m_FlagLayout.gameObject.SetActive(true);
            m_FlagLayout.Refresh(info.occupiedStageCount);

        }
        gameObject.SetActive(true);
    }

    public void HideView()
    {
        gameObject.SetActive(false);
    }
}
