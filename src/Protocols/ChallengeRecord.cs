using System;
using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// One challenge in the guild battle's record.
    /// </summary>
    [ProtoContract]
    public class ChallengeRecord
    {
        [ProtoMember(1)]
        public DateTime challengeTime;
        [ProtoMember(2)]
        public ChallengeAttacker attacker;
    }
}
