using ProtoBuf;

namespace StaticData
{
    [ProtoContract]
    public class CostumeOrnament
    {
        [ProtoMember(1)]
        public readonly int Id;
    }
}
