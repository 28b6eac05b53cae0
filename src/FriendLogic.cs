/*
 * Keeps the player's friend data from server messages. LoadFriendData and LoadBlackData only send
 * requests; the replies arrive through the processors attached in RegistLogicMsg. Each handler
 * updates its store first and then broadcasts an L2U_Friend event, so UI listeners read the new
 * state through Instance. The friend list reply rebuilds WrapFriends and sets HasInitFriendData;
 * the add, change and remove notices then edit single entries.
 */
using System.Collections.Generic;
using Protocols;

/// <summary>
/// Friends and the black list; at login the lists are requested once. Friends are kept by id with
/// their changes; recommended and searched players come in replies; an incoming friend request goes
/// to the request box.
/// </summary>
public class FriendLogic : LogicModule
{
    private static FriendLogic s_FriendLogic = null;
    public static FriendLogic Instance
    {
        get
        {
            if (s_FriendLogic == null)
            {
                s_FriendLogic = new FriendLogic();
            }
            return s_FriendLogic;
        }
    }

    /// <summary>
    /// Set true by OnGetFriendListRsp after WrapFriends has been rebuilt.
    /// </summary>
    public bool HasInitFriendData = false;
    public bool HasInitBlackData = false;

    public void LoadFriendData()
    {
        ClientNet.SendMessage(new GetFriendListReq());
    }

    public void LoadBlackData()
    {
        ClientNet.SendMessage(new GetBlackListReq());
    }

    /// <summary>
    /// Keyed by player id, so a notice for an id already present replaces its wrapper instead of
    /// adding a second one.
    /// </summary>
    public Dictionary<ulong, WrapFriendInfo> WrapFriends = new Dictionary<ulong, WrapFriendInfo>();
    public List<FriendInfo> RecommendFriends = new List<FriendInfo>();
    public List<FriendInfo> SearchFriends = new List<FriendInfo>();

    public override void RegistLogicMsg()
    {
        AttachLogicMsgProcesser((ushort)ProtoID.CMD_FRIEND_RECOMMEND_FRIEND_RSP, OnRecommendFriendRsp);
        AttachLogicMsgProcesser((ushort)ProtoID.CMD_FRIEND_SEARCH_FRIEND_RSP, OnSearchFriendRsp);
        AttachLogicMsgProcesser((ushort)ProtoID.CMD_FRIEND_APPLY_ADD_FRIEND_NTF, OnApplyAddFriendNtf);
        AttachLogicMsgProcesser((ushort)ProtoID.CMD_FRIEND_GET_FRIEND_LIST_RSP, OnGetFriendListRsp);
        AttachLogicMsgProcesser((ushort)ProtoID.CMD_FRIEND_FRIEND_INFO_CHANGE_NTF, OnFriendInfoChangeNtf);
        AttachLogicMsgProcesser((ushort)ProtoID.CMD_FRIEND_ADD_FRIEND_NTF, OnAddFriendNtf);
        AttachLogicMsgProcesser((ushort)ProtoID.CMD_FRIEND_REMOVE_FRIEND_NTF, OnRemoveFriendNtf);
    }

    private void OnRecommendFriendRsp(Protocol protocol)
    {
        // The reply's list is taken as it is and replaces the previous recommendations wholesale;
        // search results below work the same way.
        RecommendFriends = ((RecommendFriendRsp)protocol.GetBody()).friends;
        EventManager.BroadcastL2UEvent("L2U_Friend_RecommendFriendRsp");
    }

    private void OnSearchFriendRsp(Protocol protocol)
    {
        SearchFriends = ((SearchFriendRsp)protocol.GetBody()).friends;
        EventManager.BroadcastL2UEvent("L2U_Friend_SearchFriendRsp");
    }

    private void OnApplyAddFriendNtf(Protocol protocol)
    {
        ApplyAddFriendNtf ntf = (ApplyAddFriendNtf)protocol.GetBody();
        // No event is raised; the request is queued in the common tips box with the notice's
        // friend info and call value.
        CommonUI.Instance.BeApplyFriendTipsBox.Push(new BeApplyFriendModel { FriendInfo = ntf.friendInfo, Call = ntf.call });
    }

    private void OnGetFriendListRsp(Protocol protocol)
    {
        GetFriendListRsp rsp = (GetFriendListRsp)protocol.GetBody();
        // Cleared first so friends missing from the reply drop out; if the reply holds a duplicate
        // id, its last entry is kept.
        WrapFriends.Clear();
        foreach (FriendInfo info in rsp.friends)
        {
            WrapFriends[info.id] = new WrapFriendInfo { friendInfo = info };
        }
        HasInitFriendData = true;
        // The whole reply goes with the event, unlike the notices below, which send only the
        // player id.
        EventManager.BroadcastL2UEvent("L2U_Friend_GetFriendListRsp", rsp);
    }

    private void OnFriendInfoChangeNtf(Protocol protocol)
    {
        FriendInfo info = ((FriendInfoChangeNtf)protocol.GetBody()).friendInfo;
        // A change for an id not yet listed adds it, just as an add notice would.
        WrapFriends[info.id] = new WrapFriendInfo { friendInfo = info };
        EventManager.BroadcastL2UEvent("L2U_Friend_FriendInfoChangeNtf", info.id);
    }

    private void OnAddFriendNtf(Protocol protocol)
    {
        FriendInfo info = ((AddFriendNtf)protocol.GetBody()).friendInfo;
        WrapFriends[info.id] = new WrapFriendInfo { friendInfo = info };
        EventManager.BroadcastL2UEvent("L2U_Friend_AddFriendNtf", info.id);
    }

    private void OnRemoveFriendNtf(Protocol protocol)
    {
        ulong playerId = ((RemoveFriendNtf)protocol.GetBody()).playerId;
        // Removing an absent id changes nothing, but the event is still broadcast.
        WrapFriends.Remove(playerId);
        EventManager.BroadcastL2UEvent("L2U_Friend_RemoveFriendNtf", playerId);
    }
}
