/*
 * Config row for one achievement: catalog, text, points, counting rule, priority, parameter, medal
 * and reward strings, under protobuf tags 1 to 12.
 */
using ProtoBuf;

namespace StaticData
{
    [ProtoContract]
    public class AchievementEntry
    {
        [ProtoMember(1)]
        public readonly int Id;
        [ProtoMember(2)]
        public readonly int Catalog;
        [ProtoMember(3)]
        public readonly string Name;
        [ProtoMember(4)]
        public readonly string Desc;
        [ProtoMember(5)]
        public readonly int RewardPoint;
        [ProtoMember(6)]
        public readonly int CountType;
        [ProtoMember(7)]
        public readonly int Priority;
        [ProtoMember(8)]
        public readonly int Param;
        [ProtoMember(9)]
        public readonly int Medal;
        /// <summary>
        /// The rewards stay raw strings, one for each sex plus RewardResource; no parsing happens
        /// here, and readonly stops client code from assigning them.
        /// </summary>
        [ProtoMember(10)]
        public readonly string MaleReward;
        [ProtoMember(11)]
        public readonly string FemaleReward;
        [ProtoMember(12)]
        public readonly string RewardResource;
    }
}
