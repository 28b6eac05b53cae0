/*
 * Requests the mall goods list with an empty body.
 */
using ProtoBuf;

namespace Protocols
{
    [ProtoContract]
    public class MallGoodsListReq : ProtoBody
    {
    }
}
