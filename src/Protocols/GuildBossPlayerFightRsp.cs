using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// Answer to GuildBossPlayerFightReq; the fight uses one of the player's fights.
    /// </summary>
    [ProtoContract]
    public class GuildBossPlayerFightRsp : ProtoBody
    {
    }
}
