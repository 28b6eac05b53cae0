/*
 * Requests the drama quest list; the body has no fields.
 */
using ProtoBuf;

namespace Protocols
{
    [ProtoContract]
    public class DramaQuestListReq : ProtoBody
    {
    }
}
