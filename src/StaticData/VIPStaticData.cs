/*
 * Read-only protobuf record of one VIP level's settings. It holds experience thresholds,
 * discounts, level-up and daily reward strings, and byte switches. It also holds bonus rates,
 * extra-use counts and three advertisement texts. The fields are readonly, so deserialization
 * fills them and code cannot assign them afterwards. Field numbers run from 1 to 29 without gaps.
 */
using ProtoBuf;

namespace StaticData
{
    [ProtoContract]
    public class VIPStaticData
    {
        [ProtoMember(1)]
        public readonly int VipLevel;
        /// <summary>
        /// The experience values are 64-bit, unlike the int counts and float rates around them.
        /// </summary>
        [ProtoMember(2)]
        public readonly long VipExp;
        [ProtoMember(3)]
        public readonly long VipExpPerLevel;
        [ProtoMember(4)]
        public readonly int VipDiscountLimit;
        [ProtoMember(5)]
        public readonly float VipDiscount;
        [ProtoMember(6)]
        public readonly string VipSignColor;
        /// <summary>
        /// Rewards are kept as raw strings in separate Male and Female variants, and nothing in
        /// this class splits them.
        /// </summary>
        [ProtoMember(7)]
        public readonly string VipLevelupRewardMale;
        [ProtoMember(8)]
        public readonly string VipLevelupRewardFemale;
        [ProtoMember(9)]
        public readonly string VipDailyRewardMale;
        [ProtoMember(10)]
        public readonly string VipDailyRewardFemale;
        /// <summary>
        /// These four switches are stored as single bytes, so each holds a value from 0 to 255.
        /// </summary>
        [ProtoMember(11)]
        public readonly byte VipElfOn;
        [ProtoMember(12)]
        public readonly byte VipGoodsLeadUp;
        [ProtoMember(13)]
        public readonly byte VipAnnouncement;
        [ProtoMember(14)]
        public readonly byte VipKickout;
        [ProtoMember(15)]
        public readonly float VipExpPlus;
        [ProtoMember(16)]
        public readonly int VipgamblingExtraTimes;
        [ProtoMember(17)]
        public readonly int VipLevelUpAnnouncement;
        [ProtoMember(18)]
        public readonly int VipTurntablePoint;
        [ProtoMember(19)]
        public readonly int VipWishPoolExtraTimes;
        [ProtoMember(20)]
        public readonly float VipDanceIntimacyReward;
        [ProtoMember(21)]
        public readonly int VipDanceGroupGraffitiExtraTimes;
        [ProtoMember(22)]
        public readonly float VipKeepDanceGroupPoint;
        [ProtoMember(23)]
        public readonly float VipElfSecretaryDiscountLimit;
        [ProtoMember(24)]
        public readonly float VipWishAddIntimacy;
        [ProtoMember(25)]
        public readonly float VipDanceGroupShopDiscount;
        [ProtoMember(26)]
        public readonly float VipDanceGroupDevoteAddition;
        [ProtoMember(27)]
        public readonly string Advertisement1;
        [ProtoMember(28)]
        public readonly string Advertisement2;
        [ProtoMember(29)]
        public readonly string Advertisement3;
    }
}
