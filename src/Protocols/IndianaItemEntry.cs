using ProtoBuf;

namespace Protocols
{
    [ProtoContract]
    public class IndianaItemEntry
    {
        [ProtoMember(1)]
        public readonly int Id;
    }
}
