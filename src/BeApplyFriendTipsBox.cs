/*
 * Queues incoming friend requests from other players and shows them one at a time. Push ignores a
 * request from a player who is already queued. When nothing is on screen, Push displays the head
 * of the queue with its form-of-address name from SocialCallStaticData. Accepting or declining
 * sends AnswerApplyFriendReq for the current request, removes the head and shows the next one.
 * While visible, the box is registered as an attachment with CommonUI's PersonalBoard and
 * WishView.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Protocols;
using StaticData;

public class BeApplyFriendTipsBox : MonoBehaviour
{
    [SerializeField] private Text m_CallNameText;
    [SerializeField] private AddFriendItem m_Item;

    /// <summary>
    /// The request on screen. It is normally the same object as m_List[0], and it stays set after
    /// that entry is removed.
    /// </summary>
    private BeApplyFriendModel m_CurrentModel;
    private readonly List<BeApplyFriendModel> m_List = new List<BeApplyFriendModel>();
    /// <summary>
    /// True while a request is on screen. ShowView does nothing while this is set.
    /// </summary>
    private bool m_Showing;

    public void Push(BeApplyFriendModel model)
    {
        // Duplicates are detected by the applicant's player id, so a second request from the same
        // player is dropped.
        for (int i = 0; i < m_List.Count; i++)
        {
            if (m_List[i].FriendInfo.id == model.FriendInfo.id)
            {
                return;
            }
        }

        m_List.Add(model);
        ShowView();
    }

    public void ClearList()
    {
        m_List.Clear();
    }

    private void Awake()
    {
        DontDestroyOnLoad(this);
        m_Showing = false;
    }

    private void Start()
    {
        SetViewVisible(false);
    }

    public void OnClickClose()
    {
        if (m_List.Count > 0)
        {
            // The head of the queue is treated as the request on screen, so closing discards it
            // without sending an answer.
            m_List.RemoveAt(0);
        }

        m_Showing = false;
        this.SetViewVisible(false);
    }

    public void OnClickOk()
    {
        SendAnswerApplyFriendReq(true, m_CurrentModel.FriendInfo.id);
        m_Showing = false;
        OnClickClose();
        // Shows the next queued request, if there is one, now that m_Showing is false.
        ShowView();
    }

    public void OnClickCancel()
    {
        SendAnswerApplyFriendReq(false, m_CurrentModel.FriendInfo.id);
        m_Showing = false;
        OnClickClose();
        ShowView();
    }

    public void OnClickFriendItem()
    {
        //查看玩家信息
        ClientNet.SendMessage(new GetPlayerAttrReq()
        {
            playerId = m_CurrentModel.FriendInfo.id
        });
        CommonUI.Instance.NetWaitControl.StartWaiting(ProtoID.CMD_PLAYER_GET_ATTR_RSP);
    }

    public void HideAll()
    {
        // Every queued request is declined before the queue is dropped.
        for (int i = 0; i < m_List.Count; i++)
        {
            SendAnswerApplyFriendReq(false, m_List[i].FriendInfo.id);
        }

        // Covers a request still on screen after it has left the queue, so it is declined once as
        // well.
        if (m_Showing && !m_List.Contains(m_CurrentModel))
        {
            SendAnswerApplyFriendReq(false, m_CurrentModel.FriendInfo.id);
        }

        m_List.Clear();
        m_Showing = false;
        SetViewVisible(false);
    }

    private void ShowView()
    {
        if (!m_Showing && m_List.Count > 0)
        {
            m_Showing = true;
            m_CurrentModel = m_List[0];
            m_Item.FriendInfo = m_CurrentModel.FriendInfo;
            SocialCallStaticData data = StaticDataVisitor.Instance.GetDataById<SocialCallStaticData>(m_CurrentModel.Call);
            // If no static entry exists for the call id, the name shows as empty.
            m_CallNameText.text = data == null ? string.Empty : data.Name;

            SetViewVisible(true);
        }
    }


    private void SetViewVisible(bool flag)
    {
        if (flag)
        {
            CommonUI.Instance.PersonalBoard.RegisterAttach(this.transform);
            CommonUI.Instance.WishView.RegisterAttach(this.transform);
        }
        else
        {
            CommonUI.Instance.PersonalBoard.UnRegisterAttach(this.transform);
            CommonUI.Instance.WishView.UnRegisterAttach(this.transform);
        }
        gameObject.SetActive(flag);
    }
    private void SendAnswerApplyFriendReq(bool agree, ulong applyPlayerId)
    {
        AnswerApplyFriendReq req = new AnswerApplyFriendReq();
        req.applyPlayerId = applyPlayerId;
        req.agree = agree;
        ClientNet.SendMessage(req);
    }

}
