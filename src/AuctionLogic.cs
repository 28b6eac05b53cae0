/*
 * Passes auction replies and notices on to the UI. It is a lazily built singleton whose handlers
 * cast each message body and broadcast it as an L2U event. It keeps no state of its own.
 */
using Protocols;

/// <summary>
/// Auction replies and notices, passed on to the auction view.
/// </summary>
public class AuctionLogic : LogicModule
{
    private static AuctionLogic s_Instance = null;
    public static AuctionLogic Instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = new AuctionLogic();
            }
            return s_Instance;
        }
    }

    public override void RegistLogicMsg()
    {
        AttachLogicMsgProcesser((ushort)ProtoID.CMD_PLAYER_ACTIVITY_AUCTION_OPEN_UI_RSP, OnOpenUIRsp);
        AttachLogicMsgProcesser((ushort)ProtoID.CMD_PLAYER_ACTIVITY_AUCTION_BIDDING_RSP, OnBiddingRsp);
        AttachLogicMsgProcesser((ushort)ProtoID.CMD_PLAYER_ACTIVITY_AUCTION_CHANGE_NTF, OnChangeNtf);
    }

    private void OnOpenUIRsp(Protocol protocol)
    {
        EventManager.BroadcastL2UEvent("L2U_ActivityAuctionOpenUIRsp", (ActivityAuctionOpenUIRsp)protocol.GetBody());
    }

    private void OnBiddingRsp(Protocol protocol)
    {
        // Only the my_price field goes into the event, not the whole reply.
        EventManager.BroadcastL2UEvent("L2U_ActivityAuctionBiddingRsp", ((ActivityAuctionBiddingRsp)protocol.GetBody()).my_price);
    }

    private void OnChangeNtf(Protocol protocol)
    {
        EventManager.BroadcastL2UEvent("L2U_ActivityAuctionChangeNtf", (ActivityAuctionChangeNtf)protocol.GetBody());
    }
}
