/*
 * Exchange config row: a reward string for each sex, two cost item pairs and a limit on exchange
 * times.
 */
using ProtoBuf;

namespace StaticData
{
    [ProtoContract]
    public class GuildBossFragmentExchangedConf
    {
        [ProtoMember(1)]
        public readonly int Id;
        [ProtoMember(2)]
        public readonly string MaleReward;
        [ProtoMember(3)]
        public readonly string FemaleReward;
        /// <summary>
        /// Each cost is an item id with its own count; the two pairs are separate fields, not a
        /// list.
        /// </summary>
        [ProtoMember(4)]
        public readonly int CostItemId1;
        [ProtoMember(5)]
        public readonly int CostItemNum1;
        [ProtoMember(6)]
        public readonly int CostItemId2;
        [ProtoMember(7)]
        public readonly int CostItemNum2;
        [ProtoMember(8)]
        public readonly int MaxExchangeTimes;
    }
}
