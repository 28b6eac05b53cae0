/*
 * Pushes the player's Momo member type to the client.
 */
using ProtoBuf;

namespace Protocols
{
    [ProtoContract]
    public class MomoMemberStateNtf : ProtoBody
    {
        [ProtoMember(1)]
        public EMomoMemberType memberType;
    }
}
