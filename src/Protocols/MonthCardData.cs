using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// The player's subscription card: its kind (ECardType), state, product, price and daily reward.
    /// </summary>
    [ProtoContract]
    public class MonthCardData
    {
        [ProtoMember(1)]
        public int CardId;
        [ProtoMember(2)]
        public ACTIVITY_TARGET_STATUS_TYPE CardStatus;
        [ProtoMember(3)]
        public string ProductId;
        [ProtoMember(4)]
        public float CostYuan;
        [ProtoMember(5)]
        public int Price;
        [ProtoMember(6)]
        public int Reward;
        [ProtoMember(7)]
        public int RemainDays;
    }
}
