using System.Collections.Generic;
using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// The guild battle's main view: the player's own guild, the challenge records, and the
    /// challenges the player has used of the total.
    /// </summary>
    [ProtoContract]
    public class DanceGroupWarOpenMainUIRsp : ProtoBody
    {
        [ProtoMember(1)]
        public WarMainUIDGBaseInfo myGroup = new WarMainUIDGBaseInfo();
        [ProtoMember(2)]
        public List<ChallengeRecord> records = new List<ChallengeRecord>();
        [ProtoMember(3)]
        public int usedChallengeTimes;
        [ProtoMember(4)]
        public int totalChallengeTimes;
    }
}
