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

    public void LoadMallData()
    {
        ClientNet.SendMessage(new MallGoodsListReq());
    }
}
