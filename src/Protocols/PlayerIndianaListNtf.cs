using System.Collections.Generic;
using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// The draw entries by entry id, and whether the draw is closed.
    /// </summary>
    [ProtoContract]
    public class PlayerIndianaListNtf : ProtoBody
    {
        [ProtoMember(1)]
        public bool IsClosed;
        [ProtoMember(2)]
        public Dictionary<int, IndianaItem> IndianaList = new Dictionary<int, IndianaItem>();
    }
}
