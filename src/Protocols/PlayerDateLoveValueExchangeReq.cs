using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// Exchanges love points for a LoverDateExchangeConf row's items.
    /// </summary>
    [ProtoContract]
    public class PlayerDateLoveValueExchangeReq : ProtoBody
    {
        [ProtoMember(1)]
        public int confId;
    }
}
