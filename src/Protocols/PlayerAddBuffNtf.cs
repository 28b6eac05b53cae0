/*
 * Pushes buffs to add; the list is empty, not null, when no entries arrive.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace Protocols
{
    [ProtoContract]
    public class PlayerAddBuffNtf : ProtoBody
    {
        [ProtoMember(1)]
        public List<BuffData> m_listBuffs = new List<BuffData>();
    }
}
