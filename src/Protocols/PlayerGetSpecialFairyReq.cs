/*
 * Requests special fairy data; the body has no fields.
 */
using ProtoBuf;

namespace Protocols
{
    [ProtoContract]
    public class PlayerGetSpecialFairyReq : ProtoBody
    {
    }
}
