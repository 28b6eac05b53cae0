/*
 * Defines an empty request body; the message ID alone carries its meaning.
 */
using ProtoBuf;

namespace Protocols
{
    [ProtoContract]
    public class AchievementListReq : ProtoBody
    {
    }
}
