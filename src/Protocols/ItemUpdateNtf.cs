using System.Collections.Generic;
using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// New counts of bag items by item id: the whole bag after ItemListReq, changed items later; with
    /// the seconds each has left (negative: it never expires).
    /// </summary>
    [ProtoContract]
    public class ItemUpdateNtf : ProtoBody
    {
        [ProtoMember(1)]
        public Dictionary<int, int> items = new Dictionary<int, int>();
        [ProtoMember(2)]
        public Dictionary<int, int> leftTimes = new Dictionary<int, int>();
    }
}
