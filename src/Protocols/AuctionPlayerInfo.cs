using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// A winner of an auction lot: who, his bid, and whether he bought at the top price.
    /// </summary>
    [ProtoContract]
    public class AuctionPlayerInfo
    {
        [ProtoMember(1)]
        public ulong playerId;
        [ProtoMember(2)]
        public string name;
        [ProtoMember(3)]
        public int price;
        [ProtoMember(4)]
        public bool isMaxPrice;
    }
}
