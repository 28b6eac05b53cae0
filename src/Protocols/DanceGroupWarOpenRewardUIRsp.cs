using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// The guild battle's rewards.
    /// </summary>
    [ProtoContract]
    public class DanceGroupWarOpenRewardUIRsp : ProtoBody
    {
    }
}
