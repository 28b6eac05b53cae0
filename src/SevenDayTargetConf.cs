using ProtoBuf;

namespace Net
{
    /// <summary>
    /// A goal of the seven-day target, as the server sends it; rewards are RewardItem lists.
    /// </summary>
    [ProtoContract]
    public class SevenDayTargetConf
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
        public readonly string TargetTitle;
        [ProtoMember(7)]
        public readonly string TargetDescription;
    }
}
