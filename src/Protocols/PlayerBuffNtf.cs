using System.Collections.Generic;
using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// Every buff of the player by id (at role login, and as a whole later).
    /// </summary>
    [ProtoContract]
    public class PlayerBuffNtf : ProtoBody
    {
        [ProtoMember(1)]
        public Dictionary<int, BuffData> m_dictBuffs = new Dictionary<int, BuffData>();
    }
}
