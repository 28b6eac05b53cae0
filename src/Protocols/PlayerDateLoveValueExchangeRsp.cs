using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// The love points left after an exchange.
    /// </summary>
    [ProtoContract]
    public class PlayerDateLoveValueExchangeRsp : ProtoBody
    {
        [ProtoMember(1)]
        public int loveValue;
    }
}
