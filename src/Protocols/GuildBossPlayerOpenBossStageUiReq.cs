using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// Asks for the stage being fought (GuildBossControl).
    /// </summary>
    [ProtoContract]
    public class GuildBossPlayerOpenBossStageUiReq : ProtoBody
    {
        [ProtoMember(1)]
        public ulong RoleId;
    }
}
