/*
 * Holds the last online-gift state the server pushed. SetState copies the notification's fields
 * and keeps its target list. It derives TargetStatus from those targets in order, and the lookup
 * methods search the same list by targetId. TotalOnlineGiftDataDic reads the milestone configs
 * from StaticDataVisitor on every access.
 */
using System.Collections.Generic;
using Protocols;
using StaticData;

namespace lorronor
{
    /// <summary>
    /// The online-time gift as its last state notification gave it; the milestones are the
    /// TotalOnlineGiftConf rows. Target i + 1 has status TargetStatus[i].
    /// </summary>
    public class TotalOnlineGiftData
    {
        public int ActivityId;
        public bool IsActivateVip;
        public int CountdownTargetId;
        public int CurTotalOnlineGiftSeconds;
        public List<ACTIVITY_TARGET_STATUS_TYPE> TargetStatus;
        public List<GameItemBase> VipItemBaseList;
        public List<GameItemBase> LuxuryItemBaseList;
        public List<GameItemBase> CommonItemBaseList;
        private List<TotalOnlineGiftTarget> m_Targets = new List<TotalOnlineGiftTarget>();

        public Dictionary<int, TotalOnlineGiftConf> TotalOnlineGiftDataDic
        {
            get
            {
                // Each get rebuilds the dictionary from the loaded table. It is empty if no
                // TotalOnlineGiftConf table has been set, and a later row with the same Id
                // replaces an earlier one.
                Dictionary<int, TotalOnlineGiftConf> dic = new Dictionary<int, TotalOnlineGiftConf>();
                foreach (TotalOnlineGiftConf conf in StaticDataVisitor.Instance.GetDataEnumerator<TotalOnlineGiftConf>())
                {
                    dic[conf.Id] = conf;
                }
                return dic;
            }
        }

        public void SetState(PlayerActivityTotalOnlineGiftStateNtf ntf)
        {
            ActivityId = ntf.activityId;
            IsActivateVip = ntf.isActivateVip;
            CountdownTargetId = ntf.countdownTargetId;
            CurTotalOnlineGiftSeconds = ntf.curOnlineSeconds;
            // The notification's list object itself is held. TargetStatus is a separate list built
            // now, so it doesn't follow later changes to that list.
            m_Targets = ntf.targets;
            TargetStatus = m_Targets.ConvertAll(target => target.status);
            VipItemBaseList = ntf.vipItems;
            LuxuryItemBaseList = ntf.luxuryItems;
            CommonItemBaseList = ntf.commonItems;
        }

        public List<ActivityClaimedItem> GetItemIdListByTargetId(int targetId)
        {
            // Find returns the first target with that id, or null when there is none. A null
            // target gives a null item list here and quality 0 in GetRewardQualityById.
            TotalOnlineGiftTarget target = m_Targets.Find(t => t.targetId == targetId);
            return target == null ? null : target.items;
        }

        public int GetRewardQualityById(int targetId)
        {
            TotalOnlineGiftTarget target = m_Targets.Find(t => t.targetId == targetId);
            return target == null ? 0 : target.quality;
        }
    }
}
