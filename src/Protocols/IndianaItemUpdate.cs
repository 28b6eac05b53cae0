/*
 * Pushes one updated Indiana item to the client.
 */
using ProtoBuf;

namespace Protocols
{
    [ProtoContract]
    public class IndianaItemUpdate : ProtoBody
    {
        [ProtoMember(1)]
        public IndianaItem item;
    }
}
