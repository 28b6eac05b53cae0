using System.Collections.Generic;
using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// Answer to GuildBossOpenReportUiReq. A negative MyRank means the player has no rank.
    /// </summary>
    [ProtoContract]
    public class GuildBossOpenReportUiRsp : ProtoBody
    {
        [ProtoMember(1)]
        public int StageIndex;
        [ProtoMember(2)]
        public List<Damager> rank = new List<Damager>();
        [ProtoMember(3)]
        public int MyTotalDamgeValue;
        [ProtoMember(4)]
        public float MyTotalDamgeRate;
        [ProtoMember(5)]
        public int MyRank;
    }
}
