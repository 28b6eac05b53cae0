using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A common panel (operate panel, personal board, wish view) that shows over the window last
/// registered for it: it sits under that window until the window unregisters.
/// </summary>
public class AttachPanelControl : MonoBehaviour
{
    private readonly List<Transform> m_AttachList = new List<Transform>();

    public void RegisterAttach(Transform parent)
    {
        m_AttachList.Add(parent);
        transform.SetParent(parent, false);
    }

    public void UnRegisterAttach(Transform parent)
    {
        m_AttachList.Remove(parent);
        transform.SetParent(m_AttachList.Count > 0 ? m_AttachList[m_AttachList.Count - 1] : CommonUI.Instance.GetTransform(), false);
    }

    [SerializeField]
    private Button m_AddFriendBtn;
    [SerializeField]
    private Button m_ChangeRemarkBtn;
    private Protocols.FriendInfo m_FriendInfo;

    /// <summary>
    /// Shows the operate panel for a player of FriendLogic's lists: its buttons open the friend
    /// request box and the remark name dialog for him.
    /// </summary>
    public void InitView(EOperateFromType fromType, object data, ulong roleId)
    {
        m_FriendInfo = FindFriendInfo(roleId);
        gameObject.SetActive(true);
    }

    private static Protocols.FriendInfo FindFriendInfo(ulong roleId)
    {
        WrapFriendInfo wrap;
        if (FriendLogic.Instance.WrapFriends.TryGetValue(roleId, out wrap))
            return wrap.friendInfo;
        return FriendLogic.Instance.RecommendFriends.Find(info => info.id == roleId)
            ?? FriendLogic.Instance.SearchFriends.Find(info => info.id == roleId);
    }

    private void OnClickAddFriend()
    {
        gameObject.SetActive(false);
        CommonUI.Instance.ApplyFriendTipsBox.RefreshUI(m_FriendInfo);
        CommonUI.Instance.ApplyFriendTipsBox.gameObject.SetActive(true);
    }

    private void OnClickChangeRemark()
    {
        gameObject.SetActive(false);
        CommonUI.Instance.ChangeRemarkName.RefreshUI(m_FriendInfo);
        CommonUI.Instance.ChangeRemarkName.ShowUI(null, null, true);
    }
}
