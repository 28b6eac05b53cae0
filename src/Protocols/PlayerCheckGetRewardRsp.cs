/*
 * Reports whether the VIP reward of the given type was already taken.
 */
using ProtoBuf;

namespace Protocols
{
    [ProtoContract]
    public class PlayerCheckGetRewardRsp : ProtoBody
    {
        [ProtoMember(1)]
        public EVipRewardType rewardType;
        [ProtoMember(2)]
        public bool hasGet;
    }
}
