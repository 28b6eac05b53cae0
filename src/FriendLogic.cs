using System.Collections.Generic;
using Protocols;

/// <summary>
/// Friends and the black list; at login the lists are requested once. Recommended and searched
/// players come in replies; an incoming friend request goes to the request box.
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

    public List<FriendInfo> RecommendFriends = new List<FriendInfo>();
    public List<FriendInfo> SearchFriends = new List<FriendInfo>();

    public override void RegistLogicMsg()
    {
        AttachLogicMsgProcesser((ushort)ProtoID.CMD_FRIEND_RECOMMEND_FRIEND_RSP, OnRecommendFriendRsp);
        AttachLogicMsgProcesser((ushort)ProtoID.CMD_FRIEND_SEARCH_FRIEND_RSP, OnSearchFriendRsp);
        AttachLogicMsgProcesser((ushort)ProtoID.CMD_FRIEND_APPLY_ADD_FRIEND_NTF, OnApplyAddFriendNtf);
    }

    private void OnRecommendFriendRsp(Protocol protocol)
    {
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
        CommonUI.Instance.BeApplyFriendTipsBox.Push(new BeApplyFriendModel { FriendInfo = ntf.friendInfo, Call = ntf.call });
    }
}
