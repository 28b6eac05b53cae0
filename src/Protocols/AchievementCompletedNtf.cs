using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// Pushed when the player completes an achievement, with the new points.
    /// </summary>
    [ProtoContract]
    public class AchievementCompletedNtf : ProtoBody
    {
        [ProtoMember(1)]
        public AchievementProgress progress = new AchievementProgress();
        [ProtoMember(2)]
        public AchievementItem item = new AchievementItem();
    }
}
