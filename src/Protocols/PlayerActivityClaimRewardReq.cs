/*
 * Claims the reward of one target within one activity.
 */
using ProtoBuf;

namespace Protocols
{
    [ProtoContract]
    public class PlayerActivityClaimRewardReq : ProtoBody
    {
        [ProtoMember(1)]
        public int activityId;
        [ProtoMember(2)]
        public int targetId;
    }
}
