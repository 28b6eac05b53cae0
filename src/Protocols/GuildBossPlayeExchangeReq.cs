using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// Exchanges fragments by a GuildBossFragmentExchangedConf id.
    /// </summary>
    [ProtoContract]
    public class GuildBossPlayeExchangeReq : ProtoBody
    {
        [ProtoMember(1)]
        public ulong roleId;
        [ProtoMember(2)]
        public int Id;
    }
}
