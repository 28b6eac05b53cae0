using System.Collections.Generic;
using System.Linq;
using ProtoBuf;
using Protocols;

namespace StaticData
{
    /// <summary>
    /// Cost and gain of one scout, by scout type (Id).
    /// </summary>
    [ProtoContract]
    public class GuildBossScountPhaseConf
    {
        [ProtoMember(1)]
        public readonly int Id;
        [ProtoMember(2)]
        public readonly int PayType;
        [ProtoMember(3)]
        public readonly int CostMoneyNum;
        [ProtoMember(4)]
        public readonly int AddScountNum;
        [ProtoMember(5)]
        public readonly string RewardRes;

        /// <summary>
        /// The resources of RewardRes, "type,amount" entries joined by '|'.
        /// </summary>
        public List<GameResourceItem> GetRewardGameResourceItem()
        {
            return RewardItem.CreateAndFill(RewardRes, RewardRes).GetRewardItems(ESex.Male).OfType<GameResourceItem>().ToList();
        }
    }
}
