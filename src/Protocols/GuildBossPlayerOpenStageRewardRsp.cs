using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// Answer to GuildBossPlayerOpenStageRewardReq; passed on unread.
    /// </summary>
    [ProtoContract]
    public class GuildBossPlayerOpenStageRewardRsp : ProtoBody
    {
    }
}
