/*
 * Pushes updated camp data to the client in one field.
 */
using ProtoBuf;

namespace Protocols
{
    [ProtoContract]
    public class CampUpdateNtf : ProtoBody
    {
        [ProtoMember(1)]
        public CampData Data;
    }
}
