using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// The player who made a guild battle challenge, and its result.
    /// </summary>
    [ProtoContract]
    public class ChallengeAttacker
    {
        [ProtoMember(1)]
        public WarPlayerInfo playerInfo;
        [ProtoMember(2)]
        public int mark;
        [ProtoMember(3)]
        public int grade;
        [ProtoMember(4)]
        public int stars;
        [ProtoMember(5)]
        public uint groupId;
    }
}
