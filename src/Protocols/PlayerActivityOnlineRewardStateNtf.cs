using System.Collections.Generic;
using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// The daily online reward's row states by row (OnlineRewardStaticData) id.
    /// </summary>
    [ProtoContract]
    public class PlayerActivityOnlineRewardStateNtf : ProtoBody
    {
        [ProtoMember(1)]
        public Dictionary<int, EOnlineRewardState> targets = new Dictionary<int, EOnlineRewardState>();
    }
}
