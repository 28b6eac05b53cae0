using System.Collections.Generic;
using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// Answer to DramaQuestListReq (sent at login).
    /// </summary>
    [ProtoContract]
    public class DramaQuestListRsp : ProtoBody
    {
        [ProtoMember(1)]
        public List<DramaQuestInfo> quests = new List<DramaQuestInfo>();
    }
}
