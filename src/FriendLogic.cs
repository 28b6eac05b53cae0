using Protocols;

/// <summary>
/// Friends and the black list; at login the lists are requested once.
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
}
