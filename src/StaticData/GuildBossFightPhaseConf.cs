/*
 * Fight phase config row: a limit on paid mode changes, plus a money type (short) and an amount
 * (int) for changing mode and for upgrading.
 */
using ProtoBuf;

namespace StaticData
{
    [ProtoContract]
    public class GuildBossFightPhaseConf
    {
        [ProtoMember(1)]
        public readonly int Id;
        [ProtoMember(2)]
        public readonly int MaxFeeChangeModTimes;
        [ProtoMember(3)]
        public readonly short ChangeModCostMoneyType;
        [ProtoMember(4)]
        public readonly int ChangeModCostMoneyNum;
        [ProtoMember(5)]
        public readonly short UpGradeCostMoneyType;
        [ProtoMember(6)]
        public readonly int UpGradeCostMoneyNum;
    }
}
