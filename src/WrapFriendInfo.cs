/// <summary>
/// A friend as FriendLogic keeps him.
/// </summary>
public class WrapFriendInfo
{
    public Protocols.FriendInfo friendInfo;
}
