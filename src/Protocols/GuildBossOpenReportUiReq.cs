using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// Asks for a stage's damage rank and the player's own totals (GBossReportView).
    /// </summary>
    [ProtoContract]
    public class GuildBossOpenReportUiReq : ProtoBody
    {
        [ProtoMember(1)]
        public int StageIndex;
    }
}
