using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// Achievement points the player has and can have.
    /// </summary>
    [ProtoContract]
    public class AchievementProgress
    {
        [ProtoMember(1)]
        public int CurrentPoint;
        [ProtoMember(2)]
        public int TotalPoint;
    }
}
