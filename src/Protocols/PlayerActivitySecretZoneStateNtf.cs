using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// The secret zone: the draw item, the reset cost, the cards in slot order, the draw records,
    /// the big rewards and the time of the next reset.
    /// </summary>
    [ProtoContract]
    public class PlayerActivitySecretZoneStateNtf : ProtoBody
    {
        [ProtoMember(1)]
        public int SecretZoneItemId;
        [ProtoMember(2)]
        public int ResetMoneyType;
        [ProtoMember(3)]
        public int ResetMoneyCount;
        [ProtoMember(4)]
        public List<SecretZoneCard> cards = new List<SecretZoneCard>();
        [ProtoMember(5)]
        public List<RouletteDrawRecord> records = new List<RouletteDrawRecord>();
        [ProtoMember(6)]
        public List<SecretZoneReward> bigRewards = new List<SecretZoneReward>();
        [ProtoMember(7)]
        public DateTime resetTime;
    }
}
