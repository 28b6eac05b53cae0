/*
 * Lazily created singleton. RequestOwnWishData sends a GetWishListReq for the given role and
 * doesn't start a network wait.
 */
using Protocols;

public class WishLogic : LogicModule
{
    private static WishLogic s_WishLogic = null;
    public static WishLogic wishLogic
    {
        get
        {
            if (s_WishLogic == null)
            {
                s_WishLogic = new WishLogic();
            }
            return s_WishLogic;
        }
    }

    public bool HasInitOwnWishData = false;

    public void RequestOwnWishData(ulong roleId)
    {
        GetWishListReq req = new GetWishListReq();
        req.roleID = roleId;
        ClientNet.SendMessage(req);
    }
}
