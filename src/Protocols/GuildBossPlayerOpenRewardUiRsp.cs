using System.Collections.Generic;
using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// Answer to GuildBossPlayerOpenRewardUiReq: times exchanged by GuildBossFragmentExchangedConf id.
    /// </summary>
    [ProtoContract]
    public class GuildBossPlayerOpenRewardUiRsp : ProtoBody
    {
        [ProtoMember(1)]
        public Dictionary<int, int> ExchangeRewardRecord = new Dictionary<int, int>();
    }
}
