using System;
using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// The guild boss phase and the ends of the select and fight phases.
    /// </summary>
    [ProtoContract]
    public class GuildBossPhaseNtf : ProtoBody
    {
        [ProtoMember(1)]
        public GuildBossPhase Phase;
        [ProtoMember(2)]
        public DateTime SelectEndTime;
        [ProtoMember(3)]
        public DateTime StartEndTime;
    }
}
