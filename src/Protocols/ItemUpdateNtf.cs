using System.Collections.Generic;
using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// New counts of bag items by item id: the whole bag after ItemListReq, changed items later.
    /// </summary>
    [ProtoContract]
    public class ItemUpdateNtf : ProtoBody
    {
        [ProtoMember(1)]
        public Dictionary<int, int> items = new Dictionary<int, int>();
    }
}
