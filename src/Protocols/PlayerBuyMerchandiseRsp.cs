/*
 * Answers a merchandise purchase with an empty body.
 */
using ProtoBuf;

namespace Protocols
{
    [ProtoContract]
    public class PlayerBuyMerchandiseRsp : ProtoBody
    {
    }
}
