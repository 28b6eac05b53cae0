/*
 * Queries an Indiana result for one entry ID and turn number.
 */
using ProtoBuf;

namespace Protocols
{
    [ProtoContract]
    public class PlayerIndianaResultQueryReq : ProtoBody
    {
        [ProtoMember(1)]
        public int entryId;
        [ProtoMember(2)]
        public int turn;
    }
}
