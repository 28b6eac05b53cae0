using System.Collections.Generic;
using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// The online-time gift: a state per target in target order, the target counting down with
    /// its seconds left, and the prizes on display.
    /// </summary>
    [ProtoContract]
    public class PlayerActivityTotalOnlineGiftStateNtf : ProtoBody
    {
        [ProtoMember(1)]
        public int activityId;
        [ProtoMember(2)]
        public bool isActivateVip;
        [ProtoMember(3)]
        public int countdownTargetId;
        [ProtoMember(4)]
        public int curOnlineSeconds;
        [ProtoMember(5)]
        public List<TotalOnlineGiftTarget> targets = new List<TotalOnlineGiftTarget>();
        [ProtoMember(6)]
        public List<GameItemBase> vipItems = new List<GameItemBase>();
        [ProtoMember(7)]
        public List<GameItemBase> luxuryItems = new List<GameItemBase>();
        [ProtoMember(8)]
        public List<GameItemBase> commonItems = new List<GameItemBase>();
    }
}
