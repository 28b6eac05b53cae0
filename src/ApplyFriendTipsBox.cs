/*
 * Confirmation box for sending a friend request to the player in m_FriendInfo. RefreshUI fills the
 * player row and a combo box with form-of-address names read from SocialCallStaticData, and the
 * choice offered depends on the target's sex. OnClickOk turns the chosen name back into a
 * static-data id and sends it in ApplyAddFriendReq. Under some conditions it also asks the
 * platform layer to send a friend request to the target's puid. The box survives scene loads and
 * starts hidden.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Protocols;
using UnityEngine.EventSystems;

public class ApplyFriendTipsBox : MonoBehaviour
{
    [SerializeField]
    private CustomComboBox m_ComboBox;
    [SerializeField]
    private AddFriendItem m_Item;
    [SerializeField]
    private Toggle m_ApplyMomoFriendToggle;
    [SerializeField]
    private RectTransform m_ContentRect;

    private Protocols.FriendInfo m_FriendInfo;
    public Protocols.FriendInfo FriendInfo {
        get { return m_FriendInfo; }
    }


    private List<string> m_ComboBoxData = new List<string>();

    private void Awake()
    {
        DontDestroyOnLoad(this);
        gameObject.SetActive(false);
    }

    public void RefreshUI(Protocols.FriendInfo info)
    {
        m_FriendInfo = info;
        m_Item.FriendInfo = m_FriendInfo;

        // Entry 1 is always offered. Female targets add entries 3 and 4, male targets add 2 and 5,
        // and any other sex gets only entry 1.
        m_ComboBoxData.Clear();
        StaticData.SocialCallStaticData data = StaticData.StaticDataVisitor.Instance.GetDataById<StaticData.SocialCallStaticData>(1);
        m_ComboBoxData.Add(data.Name);

        if (m_FriendInfo.sex == Protocols.ESex.Female)
        {
            data = StaticData.StaticDataVisitor.Instance.GetDataById<StaticData.SocialCallStaticData>(3);
            m_ComboBoxData.Add(data.Name);
            data = StaticData.StaticDataVisitor.Instance.GetDataById<StaticData.SocialCallStaticData>(4);
            m_ComboBoxData.Add(data.Name);
        }
        else if (m_FriendInfo.sex == Protocols.ESex.Male)
        {
            data = StaticData.StaticDataVisitor.Instance.GetDataById<StaticData.SocialCallStaticData>(2);
            m_ComboBoxData.Add(data.Name);
            data = StaticData.StaticDataVisitor.Instance.GetDataById<StaticData.SocialCallStaticData>(5);
            m_ComboBoxData.Add(data.Name);
        }
        // Assigning Data rebuilds the combo box and selects index 0.
        m_ComboBox.Data = m_ComboBoxData;

        Vector2 oldSize = m_ContentRect.sizeDelta;
        // The extra platform-request toggle is hidden here, and the content height is fixed at 250
        // to match.
        m_ApplyMomoFriendToggle.gameObject.SetActive(false);
        m_ContentRect.sizeDelta = new Vector2(oldSize.x, 250f);
        m_ApplyMomoFriendToggle.isOn = true;
    }

    public void OnClickClose()
    {
        m_ComboBox.IsUnfloded = false;
        gameObject.SetActive(false);
    }

    public void OnClickOk()
    {
        Protocols.ApplyAddFriendReq req = new Protocols.ApplyAddFriendReq();
        req.targetPlayerId = this.FriendInfo.id;
        // Default id, used when no static entry's Name matches the selected text.
        req.call = 1;
        string curText = m_ComboBoxData[m_ComboBox.CurIdx];

        // The combo box only holds names, so the id is recovered by scanning all
        // SocialCallStaticData for the first entry with the same Name. If two entries share a
        // name, the first one found wins.
        foreach (var item in StaticData.StaticDataVisitor.Instance.GetDataEnumerator<StaticData.SocialCallStaticData>())
        {
            if (item.Name == curText)
            {
                req.call = item.Id;
                break;
            }
        }
        ClientNet.SendMessage(req);

        // This step only runs when the toggle is visible and checked and the target has a
        // non-empty puid. Users of type NormalUser send the platform request, and everyone else
        // gets a bubble tip instead.
        if (m_ApplyMomoFriendToggle.gameObject.activeSelf && m_ApplyMomoFriendToggle.isOn && !string.IsNullOrEmpty(m_FriendInfo.puid))
        {
            if (LoginLogic.loginLogic.MMUseData.UserType == EMMUserType.NormalUser)
            {
                PCommonLogic.CallPlatformMethod("applyFriend", new string[] { m_FriendInfo.puid, string.Empty });
                CommonUI.Instance.BubbleTips.Push(SystemTips.GetTipsContent("MoMoFriendReqHasSend"));
            }
            else
            {
                CommonUI.Instance.BubbleTips.Push(SystemTips.GetTipsContent("BindGuestCanNotAddFriend"));
            }
        }
        // Closing also folds the combo box, so it is not left open the next time the box is shown.
        OnClickClose();
    }

    public void OnClickCancel()
    {
        OnClickClose();
    }

    public void OnClickPanel(BaseEventData data)
    {
        m_ComboBox.IsUnfloded = false;
    }
}
