/*
 * Fetches the mall goods: LoadMallData only sends the request, and the reply refills the goods
 * list held by MomoMallData.Instance.
 */
using Protocols;

public class MallLogic : LogicModule
{
    private static MallLogic s_MallLogic = null;
    public static MallLogic Instance
    {
        get
        {
            if (s_MallLogic == null)
            {
                s_MallLogic = new MallLogic();
            }
            return s_MallLogic;
        }
    }

    public override void RegistLogicMsg()
    {
        AttachLogicMsgProcesser((ushort)ProtoID.CMD_MALL_GOODS_LIST_RSP, OnMallGoodsListRsp);
    }

    public void LoadMallData()
    {
        ClientNet.SendMessage(new MallGoodsListReq());
    }

    // The reply's goods replace those of an earlier login.
    void OnMallGoodsListRsp(Protocol netMsg)
    {
        // The list is cleared in place rather than swapped, so anything holding a reference to it
        // sees the new goods.
        MomoMallData.Instance.MomoGoodsList.Clear();
        MomoMallData.Instance.MomoGoodsList.AddRange(((MallGoodsListRsp)netMsg.GetBody()).goods);
    }
}
