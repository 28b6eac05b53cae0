using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// Answer to GuildBossPrepareOpenUiReq; the prepare view reads none of it.
    /// </summary>
    [ProtoContract]
    public class GuildBossPrepareOpenUiRsp : ProtoBody
    {
    }
}
