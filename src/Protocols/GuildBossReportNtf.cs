using System.Collections.Generic;
using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// New reports of a stage.
    /// </summary>
    [ProtoContract]
    public class GuildBossReportNtf : ProtoBody
    {
        [ProtoMember(1)]
        public int StageIndex;
        [ProtoMember(2)]
        public List<BossReport> report = new List<BossReport>();
    }
}
