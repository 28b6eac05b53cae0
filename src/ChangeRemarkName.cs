/*
 * Popup for setting a friend's remark name. RefreshUI only records which friend is being edited,
 * and ShowUI attaches the popup to a parent transform and activates it. OnOk rejects empty input
 * with a bubble tip. Otherwise it sends ChangeRemarkNameReq and starts the network wait for its
 * response. Every exit path goes through Free, which moves the popup back under CommonUI's root
 * and hides it.
 */
using UnityEngine;
using UnityEngine.UI;

using Protocols;

public class ChangeRemarkName : MonoBehaviour, IStaticAttachedCommonUI
{
    [SerializeField]
    private InputField m_Text;

    private Protocols.FriendInfo m_FriendInfo;
    public Protocols.FriendInfo FriendInfo {
        get { return m_FriendInfo; }
    }

    private void Awake()
    {
        DontDestroyOnLoad(this);
        gameObject.SetActive(false);
    }

    public void OnOk()
    {
        // Only an exactly empty string is rejected. Input made only of spaces is sent as is.
        if (m_Text.text == string.Empty)
        {
            CommonUI.Instance.BubbleTips.Push(SystemTips.GetTipsContent("Friend_RemarkNameNull"));
        }
        else
        {
            ChangeRemarkNameReq req = new ChangeRemarkNameReq();
            req.playerId = FriendInfo.id;
            req.remarkName = m_Text.text;
            ClientNet.SendMessage(req);
            CommonUI.Instance.NetWaitControl.StartWaiting(ProtoID.CMD_FRIEND_CHANGE_REMARK_NAME_RSP);

            // The input is cleared before hiding, so the next friend does not see this text.
            m_Text.text = string.Empty;
            Free();
        }
    }

    public void OnCancel()
    {
        m_Text.text = string.Empty;
        Free();
    }

    /// <summary>
    /// Event-system hook. It hides and reparents the popup without clearing the typed text.
    /// </summary>
    public void OnHide(UnityEngine.EventSystems.BaseEventData data)
    {
        Free();
    }

    public void RefreshUI(Protocols.FriendInfo info)
    {
        m_FriendInfo = info;
    }

    public void AttachTo(Transform parentTran, bool top = false)
    {
        transform.SetParent(parentTran);
        // When top is true, the popup is drawn above its new siblings.
        if (top)
        {
            transform.SetAsLastSibling();
        }
        transform.localPosition = Vector3.zero;
        transform.localScale = Vector3.one;

        // A zero anchored position and zero size delta make the rect span exactly its anchors
        // inside the new parent.
        gameObject.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
        gameObject.GetComponent<RectTransform>().sizeDelta = Vector2.zero;
    }

    public void ShowUI(Transform parentTran = null, object uiData = null, bool top = false)
    {
        // With no parent given, the popup stays where it is, and only the top flag is applied.
        if (parentTran != null)
        {
            AttachTo(parentTran, top);
        }
        else
        {
            if (top)
            {
                transform.SetAsLastSibling();
            }
        }
        gameObject.SetActive(true);
    }

    public void HideUI()
    {
        gameObject.SetActive(false);
    }

    public void Free()
    {
        Transform rootTran = CommonUI.Instance.GetTransform();

        // Reparenting only happens when needed. The popup always ends up under CommonUI's root
        // transform.
        if (transform.parent != rootTran)
        {
            transform.SetParent(rootTran);
        }
        gameObject.SetActive(false);
    }
}
