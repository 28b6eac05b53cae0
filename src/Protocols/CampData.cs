using System.Collections.Generic;
using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// A camp's reward states by reward index: 1 = claimable.
    /// </summary>
    [ProtoContract]
    public class CampData
    {
        [ProtoMember(1)]
        public int CampId;
        [ProtoMember(2)]
        public List<int> RewardStates = new List<int>();
    }
}
