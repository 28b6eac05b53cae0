/*
 * Requests a month card check; the body has no fields.
 */
using ProtoBuf;

namespace Protocols
{
    [ProtoContract]
    public class PlayerActivityMonthCardCheckReq : ProtoBody
    {
    }
}
