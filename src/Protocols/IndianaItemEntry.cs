using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// A draw entry: Type 1 single, 2 ten (EIndianaType); IsRecommend 1 for the featured one;
    /// TurnNum turns; Item the prize ("itemId,count,duration"), Price what one code costs.
    /// </summary>
    [ProtoContract]
    public class IndianaItemEntry
    {
        [ProtoMember(1)]
        public readonly int Id;
        [ProtoMember(2)]
        public readonly int Type;
        [ProtoMember(3)]
        public readonly int IsRecommend;
        [ProtoMember(4)]
        public readonly int TurnNum;
        [ProtoMember(5)]
        public readonly string Item;
        [ProtoMember(6)]
        public readonly int Price;
    }
}
