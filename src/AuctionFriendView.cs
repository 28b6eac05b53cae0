/*
 * Lists the player's friends, filtered by sex, as items that can be picked as the target of an
 * auction bid, and passes the pick to AuctionView.SelectPlayerInfo. ShowView stores the filter,
 * asks FriendLogic to load friend data if it has not been initialised, and rebuilds the list only
 * when that data is ready. While enabled, the view listens for the friend list response and for
 * change, add and remove notices, and updates the matching items. Items are pooled: removed ones
 * are parked under m_UnActiveLayout in m_UnActiveList, and CreateFriendItem reuses them before it
 * instantiates the prefab.
 */
using Protocols;
using System.Collections.Generic;
using UnityEngine;

public class AuctionFriendView : MonoBehaviour
{
    #region Data

    /// <summary>
    /// Shown items keyed by friend player id; an entry here means the item sits under m_Layout.
    /// </summary>
    private Dictionary<ulong, AuctionFriendItem> m_ItemList = new Dictionary<ulong, AuctionFriendItem>();
    /// <summary>
    /// Parked items awaiting reuse; they are only reparented, never deactivated or destroyed here.
    /// </summary>
    private List<AuctionFriendItem> m_UnActiveList = new List<AuctionFriendItem>();

    [SerializeField]
    private GameObject m_AuctionFriendItemPreb;
    [SerializeField]
    private Transform m_Layout;

    [SerializeField]
    private Transform m_UnActiveLayout;

    [SerializeField]
    private AuctionView m_AuctionView;

    /// <summary>
    /// Sex filter shared by every add path; ESex.None lets every friend through.
    /// </summary>
    private ESex m_Sex;
    #endregion Data

    #region Public Interface

    public void ShowView(ESex sex)
    {
        m_Sex = sex;
        if (!FriendLogic.Instance.HasInitFriendData)
        {
            FriendLogic.Instance.LoadFriendData();
        }
        // Checked again because the load call may leave the data uninitialised; the list is then
        // built later, when the friend list response reaches RefreshUI.
        if (FriendLogic.Instance.HasInitFriendData)
        {
            RefreshUI();
        }
        gameObject.SetActive(true);
    }

    public void HideView()
    {
        gameObject.SetActive(false);
    }

    public void SelectPlayer(FriendInfo info)
    {
        m_AuctionView.SelectPlayerInfo(info);
    }
    #endregion

    #region Private Interface
    /// <summary>
    /// Re-inits an item only when the id is both a known friend and currently shown, so a friend
    /// hidden by the sex filter stays hidden after a change.
    /// </summary>
    private void ChangeFrendItem(ulong playerId)
    {
        var lst = FriendLogic.Instance.WrapFriends;
        if (lst.ContainsKey(playerId))
        {
            var friendInfo = lst[playerId].friendInfo;
            if (m_ItemList.ContainsKey(playerId))
            {
                m_ItemList[playerId].InitItem(friendInfo);
            }
        }
    }

    private void AddFrendItem(ulong playerId)
    {
        var lst = FriendLogic.Instance.WrapFriends;
        if (lst.ContainsKey(playerId))
        {
            var friendInfo = lst[playerId].friendInfo;
            // Same filter as GetCurSexList, so added friends follow the rule of the full rebuild.
            if (m_Sex == ESex.None || friendInfo.sex == m_Sex)
                CreateFriendItem(friendInfo);
        }
    }

    /// <summary>
    /// Ids that are not shown are ignored; a shown item goes back to the pool.
    /// </summary>
    private void RemoveFriendItem(ulong playerId)
    {
        if (m_ItemList.ContainsKey(playerId))
        {
            var item = m_ItemList[playerId];
            item.transform.SetParent(m_UnActiveLayout);
            m_UnActiveList.Add(item);
            m_ItemList.Remove(playerId);
        }
    }

    /// <summary>
    /// Returns a new list of the FriendLogic entries that pass the filter, in the order the
    /// dictionary enumerates them.
    /// </summary>
    private List<WrapFriendInfo> GetCurSexList()
    {
        List<WrapFriendInfo> curList = new List<WrapFriendInfo>();
        var lst = new List<WrapFriendInfo>(FriendLogic.Instance.WrapFriends.Values);
        for (int i = 0; i < lst.Count; i++)
        {
            if (m_Sex == ESex.None || lst[i].friendInfo.sex == m_Sex)
                curList.Add(lst[i]);
        }
        return curList;
    }

    private void ClearAllFriendElem()
    {
        // Every shown item joins the pool, and the whole pool, including items already parked, is
        // reparented under m_UnActiveLayout.
        m_UnActiveList.AddRange(m_ItemList.Values);
        for (int i = 0; i < m_UnActiveList.Count; i++)
        {
            m_UnActiveList[i].gameObject.transform.SetParent(m_UnActiveLayout);
        }
        m_ItemList.Clear();
    }

    /// <summary>
    /// Always rebuilds from FriendLogic rather than from the response: it parks every item, then
    /// creates one per filtered friend, so the pool is drained before any new prefab instance is
    /// made.
    /// </summary>
    private void RefreshUI(GetFriendListRsp rsp = null)
    {
        var lst = GetCurSexList();
        if (lst == null)
            return;
        ClearAllFriendElem();
        for (int i = 0; i < lst.Count; i++)
        {
            CreateFriendItem(lst[i].friendInfo);
        }
    }

    private void CreateFriendItem(FriendInfo info)
    {
        AuctionFriendItem friendItem;
        // The pool is taken from the front.
        if (m_UnActiveList.Count > 0)
        {
            friendItem = m_UnActiveList[0];
            m_UnActiveList.RemoveAt(0);
            friendItem.transform.SetParent(m_Layout);
        }
        else
        {
            // Only new instances get their RectTransform reset and are attached to this view;
            // pooled ones keep the setup from when they were first made.
            var obj = Instantiate(m_AuctionFriendItemPreb);
            var rect = obj.GetComponent<RectTransform>();
            rect.SetParent(m_Layout);
            GlobalFunc.InitialRectTransform(rect);
            friendItem = obj.GetComponent<AuctionFriendItem>();
            friendItem.Attahch(this);
        }
        if (friendItem != null)
        {
            m_ItemList.Add(info.id, friendItem);
            friendItem.InitItem(info);
            friendItem.SetViewVisible(true);
        }
    }
    #endregion

    #region Event Handle

    /// <summary>
    /// Listeners exist only while the object is enabled, so a hidden view misses friend events and
    /// relies on ShowView to rebuild.
    /// </summary>
    private void OnEnable()
    {
        EventManager.AddL2UEventListener<GetFriendListRsp>("L2U_Friend_GetFriendListRsp", RefreshUI);
        EventManager.AddL2UEventListener<ulong>("L2U_Friend_FriendInfoChangeNtf", ChangeFrendItem);
        EventManager.AddL2UEventListener<ulong>("L2U_Friend_AddFriendNtf", AddFrendItem);
        EventManager.AddL2UEventListener<ulong>("L2U_Friend_RemoveFriendNtf", RemoveFriendItem);
    }

    void OnDisable()
    {
        EventManager.RemoveL2UEventListener<GetFriendListRsp>("L2U_Friend_GetFriendListRsp", RefreshUI);
        EventManager.RemoveL2UEventListener<ulong>("L2U_Friend_FriendInfoChangeNtf", ChangeFrendItem);
        EventManager.RemoveL2UEventListener<ulong>("L2U_Friend_AddFriendNtf", AddFrendItem);
        EventManager.RemoveL2UEventListener<ulong>("L2U_Friend_RemoveFriendNtf", RemoveFriendItem);
    }
    #endregion
}
