using ProtoBuf;

namespace StaticData
{
    [ProtoContract]
    public class AchievementEntry
    {
        [ProtoMember(1)]
        public readonly int Id;
    }
}
