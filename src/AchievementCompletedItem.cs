/*
 * Shows when an achievement was completed, writing its completeDate in yyyy.MM.dd form on this tip
 * item.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchievementCompletedItem : AchievementTipItemBase
{
    [SerializeField]
    private Text m_TimeText;

    public override void DoInit(AchievementUnit item)
    {
        m_TimeText.text = item.completeDate.ToString("yyyy.MM.dd");
    }
}
