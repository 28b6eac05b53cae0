using ProtoBuf;

namespace StaticData
{
    /// <summary>
    /// An auction lot, by its activity: the item, who may bid (Sex 0 = anyone, else ESex), the
    /// prices (MaxPrice 0 = no top price), the bid step and the number of places.
    /// </summary>
    [ProtoContract]
    public class AuctionConf
    {
        [ProtoMember(1)]
        public readonly int ActivityId;
        [ProtoMember(2)]
        public readonly string ItemName;
        [ProtoMember(3)]
        public readonly int Sex;
        [ProtoMember(4)]
        public readonly int MinPrice;
        [ProtoMember(5)]
        public readonly int MaxPrice;
        [ProtoMember(6)]
        public readonly int Step;
        [ProtoMember(7)]
        public readonly int MaxCount;
    }
}
