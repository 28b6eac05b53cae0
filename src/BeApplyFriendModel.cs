/// <summary>
/// An incoming friend request: the sender and the form of address he chose (SocialCallStaticData).
/// </summary>
public class BeApplyFriendModel
{
    public Protocols.FriendInfo FriendInfo { get; set; }
    public int Call { get; set; }
}
