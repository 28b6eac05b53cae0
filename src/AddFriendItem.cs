/*
 * Displays one player's summary row (face, name, level, VIP badge, gender icon) from a
 * Protocols.FriendInfo. Assigning FriendInfo fills every widget at once, so the row is only
 * correct after that setter has run. The expand button runs a caller-supplied action if one is
 * set, otherwise it opens the shared operate panel for this friend. The face image is released
 * whenever the row is disabled.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class AddFriendItem : MonoBehaviour
{
    [SerializeField] private FaceItem m_FaceItem;
    [SerializeField] private Text m_RemarksName;
    [SerializeField] private Text m_Level;
    [SerializeField] private Image m_VIP;
    [SerializeField] private Image m_Man;
    [SerializeField] private Image m_Woman;

    /// <summary>
    /// Optional override for the expand click. When it is null, OnClickExpend falls back to opening
    /// CommonUI's OperatePanel for this friend.
    /// </summary>
    public Action OnExpendAction { private get; set; }

    private Protocols.FriendInfo m_FriendInfo;

    public Protocols.FriendInfo FriendInfo {
        get { return m_FriendInfo; }
        set {
            m_FriendInfo = value;

            m_FaceItem.InitImageItem(m_FriendInfo.id, m_FriendInfo.sex, m_FriendInfo.headIcon);
            m_RemarksName.text = m_FriendInfo.name;
            m_Level.text = SystemTips.GetTipsContent("All_Level") + m_FriendInfo.level.ToString();

            // The sprite is set even for non-VIP players; the next line hides the badge in that
            // case.
            m_VIP.sprite = CommonUI.Instance.GetVipBigSprite(m_FriendInfo.isVIP, m_FriendInfo.vipLevel);
            m_VIP.gameObject.SetActive(m_FriendInfo.isVIP);
            // Only ESex.Male shows the man icon. Every other sex value shows the woman icon.
            if (m_FriendInfo.sex == Protocols.ESex.Male)
            {
                m_Man.gameObject.SetActive(true);
                m_Woman.gameObject.SetActive(false);
            }
            else
            {
                m_Man.gameObject.SetActive(false);
                m_Woman.gameObject.SetActive(true);
            }
        }
    }

    public void OnClickExpend()
    {
        if (OnExpendAction != null)
        {
            OnExpendAction();
        }
        else
        {
            CommonUI.Instance.OperatePanel.InitView(EOperateFromType.Friend, null, FriendInfo.id);
        }
    }

    private void OnDisable()
    {
        m_FaceItem.RelaseImage();
    }
}
