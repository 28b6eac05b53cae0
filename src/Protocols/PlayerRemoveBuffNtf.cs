/*
 * Pushes the IDs of buffs to remove, as a list of integers.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace Protocols
{
    [ProtoContract]
    public class PlayerRemoveBuffNtf : ProtoBody
    {
        [ProtoMember(1)]
        public List<int> m_listBuffIds = new List<int>();
    }
}
