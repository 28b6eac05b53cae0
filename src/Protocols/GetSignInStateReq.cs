/*
 * Requests the sign-in state with an empty body.
 */
using ProtoBuf;

namespace Protocols
{
    [ProtoContract]
    public class GetSignInStateReq : ProtoBody
    {
    }
}
