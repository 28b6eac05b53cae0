/*
 * Answers the daily VIP reward claim with an empty body.
 */
using ProtoBuf;

namespace Protocols
{
    [ProtoContract]
    public class PlayerGetVipEveryDayRewardRsp : ProtoBody
    {
    }
}
