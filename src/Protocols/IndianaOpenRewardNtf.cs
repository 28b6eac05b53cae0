using System.Collections.Generic;
using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// The player won: the prizes given.
    /// </summary>
    [ProtoContract]
    public class IndianaOpenRewardNtf : ProtoBody
    {
        [ProtoMember(1)]
        public List<ItemAddInfo> rewardList = new List<ItemAddInfo>();
    }
}
