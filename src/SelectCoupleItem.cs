using Protocols;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A date candidate's row: the name; choosing it invites that player to the date.
/// </summary>
public class SelectCoupleItem : MonoBehaviour
{
    [SerializeField] private Text m_NameText;
    [SerializeField] private Button m_InviteBtn;

    private LoverInfo m_Lover;

    public void InitItem(LoverInfo lover)
    {
        m_Lover = lover;
        m_NameText.text = lover.name;
    }

    public void OnClickInvite()
    {
        ActivityLogic.Instance.SendPlayerLoverDateInviteReq(m_Lover.roleId);
    }
}
