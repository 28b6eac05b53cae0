using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// Answer to GuildBossPlayerUpGradeReq.
    /// </summary>
    [ProtoContract]
    public class GuildBossPlayerUpGradeRsp : ProtoBody
    {
    }
}
