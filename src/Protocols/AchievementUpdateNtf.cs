using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// Pushed when an achievement's progress changes.
    /// </summary>
    [ProtoContract]
    public class AchievementUpdateNtf : ProtoBody
    {
        [ProtoMember(1)]
        public AchievementItem item = new AchievementItem();
    }
}
