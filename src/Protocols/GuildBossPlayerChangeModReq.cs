using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// Changes the stage's dance mode (GBossFightView).
    /// </summary>
    [ProtoContract]
    public class GuildBossPlayerChangeModReq : ProtoBody
    {
        [ProtoMember(1)]
        public ulong RoleId;
        [ProtoMember(2)]
        public int StageId;
    }
}
