using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// A player asks to be a friend, calling the receiver by a form of address (SocialCallStaticData).
    /// </summary>
    [ProtoContract]
    public class ApplyAddFriendNtf : ProtoBody
    {
        [ProtoMember(1)]
        public FriendInfo friendInfo;
        [ProtoMember(2)]
        public int call;
    }
}
