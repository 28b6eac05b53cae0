using Protocols;

/// <summary>
/// Buying from the mall outside the mall window.
/// </summary>
public class ShoppingCartLogic
{
    private static ShoppingCartLogic s_Instance = null;
    public static ShoppingCartLogic Instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = new ShoppingCartLogic();
            }
            return s_Instance;
        }
    }

    /// <summary>
    /// Buys one of the good that sells the item.
    /// </summary>
    public void OnQuickBuyItem(int itemId)
    {
        BuyGoodsItem item = new BuyGoodsItem();
        item.id = MomoMallData.Instance.GetMomoGoodByItemId(itemId).Id;
        item.count = 1;
        PlayerBuyMerchandiseReq req = new PlayerBuyMerchandiseReq();
        req.items.Add(item);
        ClientNet.SendMessage(req);
        CommonUI.Instance.NetWaitControl.StartWaiting(ProtoID.CMD_MALL_PLAYER_BUY_MERCHANDISE_RSP);
    }
}
