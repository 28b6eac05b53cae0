/*
 * Requests the Momo member state with an empty body.
 */
using ProtoBuf;

namespace Protocols
{
    [ProtoContract]
    public class GetMomoMemberStateReq : ProtoBody
    {
    }
}
