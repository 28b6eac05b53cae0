using ProtoBuf;

namespace StaticData
{
    /// <summary>
    /// A daily online reward and its time window (date-time texts); rewards are RewardItem lists.
    /// </summary>
    [ProtoContract]
    public class OnlineRewardStaticData
    {
        [ProtoMember(1)]
        public readonly int Id;
        [ProtoMember(2)]
        public readonly int ActivityId;
        [ProtoMember(3)]
        public readonly string MaleRewardItem;
        [ProtoMember(4)]
        public readonly string FemaleRewardItem;
        [ProtoMember(5)]
        public readonly string RewardResource;
        [ProtoMember(6)]
        public readonly string BeginTime;
        [ProtoMember(7)]
        public readonly string EndTime;
    }
}
