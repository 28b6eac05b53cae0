/*
 * Answers the month card check with an empty body.
 */
using ProtoBuf;

namespace Protocols
{
    [ProtoContract]
    public class PlayerActivityMonthCardCheckRsp : ProtoBody
    {
    }
}
