/*
 * Claims the daily VIP reward with an empty body.
 */
using ProtoBuf;

namespace Protocols
{
    [ProtoContract]
    public class PlayerGetVipEveryDayRewardReq : ProtoBody
    {
    }
}
