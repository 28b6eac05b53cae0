/*
 * Sends the player's offset value as one integer field.
 */
using ProtoBuf;

namespace Protocols
{
    [ProtoContract]
    public class PlayerOffsetReq : ProtoBody
    {
        [ProtoMember(1)]
        public int offsetValue;
    }
}
