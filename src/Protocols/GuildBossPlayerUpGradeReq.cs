using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// Upgrades the stage on screen (GBossFightView).
    /// </summary>
    [ProtoContract]
    public class GuildBossPlayerUpGradeReq : ProtoBody
    {
        [ProtoMember(1)]
        public ulong RoleId;
    }
}
