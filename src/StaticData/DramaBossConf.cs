using System.Collections.Generic;
using ProtoBuf;

namespace StaticData
{
    [ProtoContract]
    public class DramaBossConf
    {
        [ProtoMember(1)]
        public readonly int Id;
        [ProtoMember(2)]
        public readonly string BossName;
        [ProtoMember(3)]
        public readonly int Sex;
        // The boss model's attributes; the data rows do not carry them.
        public readonly Dictionary<string, object> BossAttr = new Dictionary<string, object>();
    }
}
