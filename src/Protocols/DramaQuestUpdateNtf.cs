using System.Collections.Generic;
using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// Quests added or changed.
    /// </summary>
    [ProtoContract]
    public class DramaQuestUpdateNtf : ProtoBody
    {
        [ProtoMember(1)]
        public List<DramaQuestInfo> quests = new List<DramaQuestInfo>();
    }
}
