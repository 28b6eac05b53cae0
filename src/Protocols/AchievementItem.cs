using System;
using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// Zero is an achievement still in progress.
    /// </summary>
    public enum EAchievementFlag
    {
        Completed = 1,
        EAF_HasFinished = 2,
        EAF_IsGot = 3,
    }

    /// <summary>
    /// One achievement of the player: its progress count, state and completion date.
    /// </summary>
    [ProtoContract]
    public class AchievementItem
    {
        [ProtoMember(1)]
        public int Id;
        [ProtoMember(2)]
        public EAchievementFlag flag;
        [ProtoMember(3)]
        public int count;
        [ProtoMember(4)]
        public DateTime complete_date;
    }
}
