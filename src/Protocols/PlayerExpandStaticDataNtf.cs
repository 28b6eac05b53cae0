using System.Collections.Generic;
using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// Static-data rows that the server adds or replaces: the full names of their row types, and
    /// the rows as ProtoDataLoader reads them.
    /// </summary>
    [ProtoContract]
    public class PlayerExpandStaticDataNtf : ProtoBody
    {
        [ProtoMember(1)]
        public List<string> listType = new List<string>();
        [ProtoMember(2)]
        public byte[] data;
    }
}
