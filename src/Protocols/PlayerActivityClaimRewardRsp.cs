using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// A claim was granted; the activity's state notification follows.
    /// </summary>
    [ProtoContract]
    public class PlayerActivityClaimRewardRsp : ProtoBody
    {
        [ProtoMember(1)]
        public int targetId;
    }
}
