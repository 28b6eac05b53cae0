/*
 * Updates the lucky-treasure button's icon and labels for the reward, opening-soon and closed
 * states. The reward state also writes the activity's shared rewardable flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class LuckTreasureBtn : MonoBehaviour
{
    [SerializeField] private Text m_ReadyToOpenText;
    [SerializeField] private GameObject m_Tilak;
    [SerializeField] private Image m_Icon;
    /// <summary>
    /// Index 0 is the normal icon and index 1 the closed icon.
    /// </summary>
    [SerializeField] private Sprite[] m_IconImg;

    public void HasRewardToGet(bool hasReward)
    {
        m_Icon.sprite = m_IconImg[0];
        m_Tilak.gameObject.SetActive(hasReward);
        // Also stores the flag on ActivityLogic, so this call keeps that shared value in step with
        // the marker.
        ActivityLogic.Instance.m_IndianaRewardable = hasReward;
    }

    public void ReadyToStart(bool hasReady)
    {
        m_ReadyToOpenText.gameObject.SetActive(hasReady);
        m_ReadyToOpenText.text = SystemTips.GetTipsContent("Activity_OpeningSoon");
    }

    public void HasClosed()
    {
        // Switching to closed keeps the label visible and swaps the icon until HasRewardToGet sets
        // index 0 again.
        m_Icon.sprite = m_IconImg[1];
        m_ReadyToOpenText.gameObject.SetActive(true);
        m_ReadyToOpenText.text = SystemTips.GetTipsContent("Activity_IndianaClosed");
    }
}
