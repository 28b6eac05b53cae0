/*
 * Asks to enter the drama stage with the given stage ID.
 */
using ProtoBuf;

namespace Protocols
{
    [ProtoContract]
    public class DramaEnterStageReq : ProtoBody
    {
        [ProtoMember(1)]
        public int stageId;
    }
}
