using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// Fights the stage (GBossFightView).
    /// </summary>
    [ProtoContract]
    public class GuildBossPlayerFightReq : ProtoBody
    {
        [ProtoMember(1)]
        public ulong RoleId;
        [ProtoMember(2)]
        public int StageId;
    }
}
