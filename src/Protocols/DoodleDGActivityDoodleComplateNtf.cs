/*
 * Signals a doodle completion with an empty body; the ID says it all.
 */
using ProtoBuf;

namespace Protocols
{
    [ProtoContract]
    public class DoodleDGActivityDoodleComplateNtf : ProtoBody
    {
    }
}
