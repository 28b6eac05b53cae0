using ProtoBuf;

namespace Protocols
{
    [ProtoContract]
    public class BuffData
    {
        [ProtoMember(1)]
        public int Id;
    }
}
