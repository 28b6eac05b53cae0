using ProtoBuf;

namespace StaticData
{
    [ProtoContract]
    public class SocialCallStaticData
    {
        [ProtoMember(1)]
        public readonly int Id;
    }
}
