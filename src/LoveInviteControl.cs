using Protocols;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The shared date-invitation panel: it shows the inviting lover and answers accept or refuse to
/// the server.
/// </summary>
public class LoveInviteControl : MonoBehaviour
{
    [SerializeField] private Text m_NameText;
    [SerializeField] private Button m_AcceptBtn;
    [SerializeField] private Button m_RefuseBtn;

    private ulong m_LoverId;

    // The name is the last invitation's when it came from this lover, else the couple lover's.
    public void ShowInvitedView(ulong loverId)
    {
        m_LoverId = loverId;
        LoverInfo inviter = ActivityLogic.Instance.GetActivityData().CoupleDateData.Inviter;
        m_NameText.text = inviter != null && inviter.roleId == loverId ? inviter.name : GamePlayer.MainPlayer.PlayerAttr.AttrData.LoverName;
        gameObject.SetActive(true);
    }

    public void OnClickAccept()
    {
        Answer(true);
    }

    public void OnClickRefuse()
    {
        Answer(false);
    }

    // An answered invitation no longer makes the menu entry pulse.
    private void Answer(bool accept)
    {
        ActivityLogic.Instance.SendPlayerLoverDateInviteAnswerReq(m_LoverId, accept);
        ActivityLogic.Instance.GetActivityData().CoupleDateData.Status = EDateStatus.DateStatusNone;
        gameObject.SetActive(false);
    }
}
