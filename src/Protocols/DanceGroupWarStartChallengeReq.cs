using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// Challenges a stage of the guild battle.
    /// </summary>
    [ProtoContract]
    public class DanceGroupWarStartChallengeReq : ProtoBody
    {
        [ProtoMember(1)]
        public ulong roleId;
        [ProtoMember(2)]
        public int StageId;
    }
}
