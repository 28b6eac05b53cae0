/*
 * Carries the exchange's error code together with an ID, as protobuf fields 1 and 2.
 */
using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// Answer to GuildBossPlayeExchangeReq.
    /// </summary>
    [ProtoContract]
    public class GuildBossPlayeExchangeRsp : ProtoBody
    {
        [ProtoMember(1)]
        public EGuildBossErrorCode ErrorCode;
        [ProtoMember(2)]
        public int Id;
    }
}
