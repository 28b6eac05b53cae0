/*
 * Read-only protobuf record holding, for each id, a blessing value, a currency count, a RandMin to
 * RandMax range and a CurrentType value.
 */
using ProtoBuf;

namespace StaticData
{
    [ProtoContract]
    public class WeddingSystemGiveRedEnvelopeStaticData
    {
        [ProtoMember(1)]
        public readonly int Id;
        [ProtoMember(2)]
        public readonly int BlessingValue;
        [ProtoMember(3)]
        public readonly int CurrencyCount;
        [ProtoMember(4)]
        public readonly int RandMin;
        [ProtoMember(5)]
        public readonly int RandMax;
        [ProtoMember(6)]
        public readonly int CurrentType;
    }
}
