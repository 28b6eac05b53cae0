/*
 * ProtoBuf row type whose tag-1 Id keys its StaticDataStorage table.
 */
using ProtoBuf;

namespace StaticData
{
    [ProtoContract]
    public class SymbolName
    {
        [ProtoMember(1)]
        public readonly int Id;
    }
}
