/*
 * Names one game line by numeric ID and display name.
 */
using ProtoBuf;

namespace Protocols
{
    [ProtoContract]
    public class GameLineInfo
    {
        [ProtoMember(1)]
        public int Id;
        [ProtoMember(2)]
        public string Name;
    }
}
