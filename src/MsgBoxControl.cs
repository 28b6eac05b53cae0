/*
 * Holds the message list and places MsgBoxView on screen. Push puts new messages at the front;
 * RemoveMsg, RemoveAllDGJoinMsg and ClearMsg delete them. GetMsgList hands out the live list,
 * which MsgBoxView reads and edits directly. GetMsgBoxShakeStatus reports the icon type of the
 * first unread message, and Push and ClearMsg feed it to MsgBoxBtnControl.
 */
using System.Collections.Generic;
using System.Linq;
using Protocols;
using UnityEngine;

public class MsgBoxControl : MonoBehaviour, IStaticAttachedCommonUI
{
    [SerializeField] private MsgBoxView m_MsgBoxView;
    [SerializeField] private MsgBoxBtnControl m_MsgBoxBtn;

    /// <summary>
    /// Newest first; shared by reference with MsgBoxView.
    /// </summary>
    private readonly List<MsgBoxItemModel> m_ModelList = new List<MsgBoxItemModel>();

    private Transform m_Transform;
    private RectTransform m_RectTransform;

    private void Awake()
    {
        DontDestroyOnLoad(this);

        m_Transform = transform;
        m_RectTransform = GetComponent<RectTransform>();
        SetViewVisible(false);
    }

    private void SetViewVisible(bool flag)
    {
        m_MsgBoxView.gameObject.SetActive(flag);
    }


    public void AttachTo(Transform parentTran, bool top = false)
    {
        m_Transform.SetParent(parentTran);
        if (top)
            m_Transform.SetAsLastSibling();

        m_RectTransform.anchoredPosition3D = Vector3.zero;
        m_RectTransform.sizeDelta = Vector2.zero;
        m_Transform.localScale = Vector3.one;
    }

    public void ShowUI(Transform parentTran = null, object uiData = null, bool top = false)
    {
        if (parentTran != null)
            AttachTo(parentTran, top);
        else if (top)
            m_Transform.SetAsLastSibling();

        SetViewVisible(true);
        // The view re-reads the list and returns to page 1 on every show.
        m_MsgBoxView.RefreshData();
    }

    public void HideUI()
    {
        SetViewVisible(false);
    }

    public void Free()
    {
        Transform rootTran = CommonUI.Instance.GetTransform();
        if (m_Transform.parent != rootTran)
            m_Transform.SetParent(rootTran);

        SetViewVisible(false);
    }

    public void Push(MsgBoxItemModel model)
    {
        // Index 0 is the newest, so the front-to-back scan in GetMsgBoxShakeStatus finds the
        // newest unread message.
        m_ModelList.Insert(0, model);
        m_MsgBoxBtn.NoticeMsgBox(GetMsgBoxShakeStatus());
    }

    public List<MsgBoxItemModel> GetMsgList()
    {
        // Returns the list itself, not a copy; callers' changes alter this control's state.
        return m_ModelList;
    }

    public void RemoveMsg(MsgBoxItemModel model)
    {
        if (m_ModelList.Contains(model))
            m_ModelList.Remove(model);
    }

    public void RemoveAllDGJoinMsg(List<JoinDanceGroupApplicantBody> applyList)
    {
        // Drops dance-group messages whose text equals the "DG_SomeoneApplyJoin" tip formatted
        // with an applicant's name. The inner break adds each index at most once.
        if (applyList == null || applyList.Count <= 0)
            return;

        List<int> removeMsgIndex = new List<int>();
        if (applyList != null)
        {
            for (int i = 0; i < m_ModelList.Count && i < m_ModelList.Count; i++)
            {
                for (int j = 0; j < applyList.Count; j++)
                {
                    string msgContent = SystemTips.GetTipsContent("DG_SomeoneApplyJoin", applyList[j].name);
                    if (m_ModelList[i].IconType == EMsgBoxItemIconType.DanceGroup &&
                        m_ModelList[i].MsgText == msgContent)
                    {
                        removeMsgIndex.Add(i);
                        break;
                    }

                }
            }
        }

        if (removeMsgIndex.Count > 0)
        {
            // Indices were collected in ascending order, so removal runs from last to first to
            // keep earlier indices valid; matches at 1 and 4 remove 4, then 1.
            for (int i = removeMsgIndex.Count - 1; i >= 0; i--)
            {
                m_ModelList.RemoveAt(removeMsgIndex[i]);
            }
        }
    }

    public EMsgBoxItemIconType GetMsgBoxShakeStatus()
    {
        for (int i = 0; i < m_ModelList.Count; i++)
        {
            MsgBoxItemModel itemModel = m_ModelList[i];
            // Read messages are skipped; None comes back when the list is empty or everything is
            // read.
            if (itemModel.BeRead)
                continue;

            return itemModel.IconType;
        }
        return EMsgBoxItemIconType.None;
    }

    public void ClearMsg()
    {
        // Each message's ignore callback runs before the list is emptied.
        for (int i = 0; i < m_ModelList.Count; i++)
        {
            MsgBoxItemModel itemModel = m_ModelList[i];
            if (itemModel.OnIgnoreAction != null)
                itemModel.OnIgnoreAction();
        }
        m_ModelList.Clear();

        // The list is now empty, so the button returns to its default icon.
        m_MsgBoxBtn.NoticeMsgBox(GetMsgBoxShakeStatus());
    }
}
