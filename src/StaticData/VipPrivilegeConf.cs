/*
 * Read-only protobuf record of the privileges tied to one VIP level, all held as integers. They
 * cover added challenge and limit counts, a consumption reduction, crit and discount counts, and
 * sign-in refills.
 */
using ProtoBuf;

namespace StaticData
{
    [ProtoContract]
    public class VipPrivilegeConf
    {
        [ProtoMember(1)]
        public readonly int Id;
        /// <summary>
        /// The VipLevel is stored apart from the Id.
        /// </summary>
        [ProtoMember(2)]
        public readonly int VipLevel;
        [ProtoMember(3)]
        public readonly int AddGuildChanlengeTimes;
        [ProtoMember(4)]
        public readonly int AddThewLimit;
        [ProtoMember(5)]
        public readonly int ReduceConsumption;
        [ProtoMember(6)]
        public readonly int AddRoulettePoints;
        /// <summary>
        /// ChestCritTimes and MaxChestCritTimes (field 14) are separate values.
        /// </summary>
        [ProtoMember(7)]
        public readonly int ChestCritTimes;
        [ProtoMember(8)]
        public readonly int AddDiscountBuyTimes;
        [ProtoMember(9)]
        public readonly int SecretaryAddVipDiscount;
        [ProtoMember(10)]
        public readonly int SecretaryAddVipDiscountTimes;
        [ProtoMember(11)]
        public readonly int LoveValue;
        [ProtoMember(12)]
        public readonly int VipDiscountLimit;
        [ProtoMember(13)]
        public readonly int ReplenishSignTimes;
        [ProtoMember(14)]
        public readonly int MaxChestCritTimes;
    }
}
