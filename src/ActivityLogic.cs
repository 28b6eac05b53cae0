using Protocols;

public class ActivityLogic : LogicModule
{
    private static ActivityLogic s_ActivityLogic = null;
    public static ActivityLogic Instance
    {
        get
        {
            if (s_ActivityLogic == null)
            {
                s_ActivityLogic = new ActivityLogic();
            }
            return s_ActivityLogic;
        }
    }

    public void SendPlayerActivityGetListReq()
    {
        ClientNet.SendMessage(new PlayerActivityGetListReq());
    }
}
