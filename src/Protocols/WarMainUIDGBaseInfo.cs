/*
 * Wire record for one guild's standing in the battle view; it holds no logic.
 */
using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// A guild in the guild battle's main view.
    /// </summary>
    [ProtoContract]
    public class WarMainUIDGBaseInfo
    {
        /// <summary>
        /// Tags 1 to 9 identify each field on the wire, so renaming a field is harmless but
        /// renumbering one breaks decoding.
        /// </summary>
        [ProtoMember(1)]
        public int groupId;
        [ProtoMember(2)]
        public string groupName;
        [ProtoMember(3)]
        public int resourceLevel;
        [ProtoMember(4)]
        public int badge;
        [ProtoMember(5)]
        public int score;
        [ProtoMember(6)]
        public int maxScore;
        [ProtoMember(7)]
        public int totalChallengeTimes;
        [ProtoMember(8)]
        public int curChallengeTimes;
        [ProtoMember(9)]
        public int occupiedStageCount;
    }
}
