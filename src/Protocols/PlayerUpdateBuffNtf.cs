/*
 * Pushes one changed buff, with its ID and timeout.
 */
using ProtoBuf;

namespace Protocols
{
    [ProtoContract]
    public class PlayerUpdateBuffNtf : ProtoBody
    {
        [ProtoMember(1)]
        public BuffData buff;
    }
}
