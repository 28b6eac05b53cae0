using System.Collections.Generic;
using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// Answer to GuildBossPlayerOpenBossStageUiReq: the stage being fought (StageId), its left blood in percent, the
    /// player's fights and the stage's damage rank.
    /// </summary>
    [ProtoContract]
    public class GuildBossPlayerOpenBossStageUiRsp : ProtoBody
    {
        [ProtoMember(1)]
        public int TotalDamgeValue;
        [ProtoMember(2)]
        public int AlreayUseFeeChangeModTimes;
        [ProtoMember(3)]
        public int StageId;
        [ProtoMember(4)]
        public bool IsUpGrade;
        [ProtoMember(5)]
        public BossInfo Boss = new BossInfo();
        [ProtoMember(6)]
        public List<Damager> DamageRank = new List<Damager>();
        [ProtoMember(7)]
        public int LeftBloodPer;
        [ProtoMember(8)]
        public int FeeFightTimes;
        [ProtoMember(9)]
        public int AlreayBuyFightTimes;
        [ProtoMember(10)]
        public int VipFairyTimes;
        [ProtoMember(11)]
        public int AlreayUseFightTimes;
    }
}
