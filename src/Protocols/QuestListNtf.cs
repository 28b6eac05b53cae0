using System.Collections.Generic;
using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// The player's quests, pushed by the server.
    /// </summary>
    [ProtoContract]
    public class QuestListNtf : ProtoBody
    {
        [ProtoMember(1)]
        public List<QuestInfoBody> quests = new List<QuestInfoBody>();
    }
}
