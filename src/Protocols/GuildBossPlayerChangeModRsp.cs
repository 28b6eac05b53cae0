using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// Answer to GuildBossPlayerChangeModReq: the stage's new dance mode.
    /// </summary>
    [ProtoContract]
    public class GuildBossPlayerChangeModRsp : ProtoBody
    {
        [ProtoMember(1)]
        public EDanceMode mode;
        [ProtoMember(2)]
        public EDifficulty difficulty;
    }
}
