using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// Scouts times times with the scout type's config (BatchScoutView).
    /// </summary>
    [ProtoContract]
    public class GuildBossPlayerScountReq : ProtoBody
    {
        [ProtoMember(1)]
        public ulong RoleId;
        [ProtoMember(2)]
        public int ScountType;
        [ProtoMember(3)]
        public int times;
    }
}
