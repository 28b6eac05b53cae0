using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The rewards of one achievement, one text each ("item id x count"); texts past the list are hidden.
/// </summary>
public class AchievementRewardGroup : MonoBehaviour
{
    [SerializeField]
    private Text[] m_ItemTexts;

    public void ShowGroup(List<CommonItemInfo> rewards)
    {
        for (int i = 0; i < m_ItemTexts.Length; i++)
        {
            m_ItemTexts[i].gameObject.SetActive(i < rewards.Count);
            m_ItemTexts[i].text = i < rewards.Count ? rewards[i].ItemId + " x" + rewards[i].Count : string.Empty;
        }
        gameObject.SetActive(true);
    }

    public void HideGroup()
    {
        gameObject.SetActive(false);
    }
}
