using ProtoBuf;

namespace StaticData
{
    /// <summary>
    /// A love-point shop row: Items is "itemId,count[,seconds]", LoveValue its price.
    /// </summary>
    [ProtoContract]
    public class LoverDateExchangeConf
    {
        [ProtoMember(1)]
        public readonly int Id;
        [ProtoMember(2)]
        public readonly string Items;
        [ProtoMember(3)]
        public readonly int LoveValue;
    }
}
