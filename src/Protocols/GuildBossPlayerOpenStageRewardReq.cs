using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// Asks for the stage's damage and kill rewards (GBossFightView).
    /// </summary>
    [ProtoContract]
    public class GuildBossPlayerOpenStageRewardReq : ProtoBody
    {
        [ProtoMember(1)]
        public ulong RoleId;
        [ProtoMember(2)]
        public int StageId;
    }
}
