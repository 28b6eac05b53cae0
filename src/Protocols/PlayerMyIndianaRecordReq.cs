/*
 * Requests the player's own Indiana records with an empty body.
 */
using ProtoBuf;

namespace Protocols
{
    [ProtoContract]
    public class PlayerMyIndianaRecordReq : ProtoBody
    {
    }
}
