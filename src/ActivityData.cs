using System.Collections.Generic;
using ClientDataModel;
using lorronor;
using Protocols;
using StaticData;

/// <summary>
/// What the activity centre shows: the activity list of the last list notification, each
/// activity's kind and texts from its ActivityStaticData row, and the state of single activities.
/// </summary>
public class ActivityData
{
    private List<PlayerActivityStatus> m_ActivityStatusList = new List<PlayerActivityStatus>();

    public MallRecommendCache MallRecommendCache;
    public readonly StarDanceData StarDanceData = new StarDanceData();
    public readonly TotalOnlineGiftData TotalOnlineGiftData = new TotalOnlineGiftData();
    // Goal states of the seven-day target and row states of the daily online reward, by id, as
    // their last state notices gave them.
    public Dictionary<int, ACTIVITY_TARGET_STATUS_TYPE> SevenDayTargetStates = new Dictionary<int, ACTIVITY_TARGET_STATUS_TYPE>();
    public Dictionary<int, EOnlineRewardState> OnlineRewardStates = new Dictionary<int, EOnlineRewardState>();

    public Dictionary<int, MallRecommendConf> MallRecommendConfs
    {
        get
        {
            Dictionary<int, MallRecommendConf> dic = new Dictionary<int, MallRecommendConf>();
            foreach (MallRecommendConf conf in StaticDataVisitor.Instance.GetDataEnumerator<MallRecommendConf>())
            {
                dic[conf.Id] = conf;
            }
            return dic;
        }
    }

    public void SetActivityList(PlayerActivityListStateNtf ntf)
    {
        m_ActivityStatusList = ntf.activityList;
        StarDanceData.BeginTime = ntf.starDanceBeginTime;
    }

    public List<PlayerActivityStatus> GetAllActivityStatus()
    {
        return m_ActivityStatusList;
    }

    public PlayerActivityStatus GetActivityStatusById(int activityId)
    {
        return m_ActivityStatusList.Find(status => status.activityId == activityId);
    }

    public PlayerActivityStatus GetActivityStatusByType(ACTIVITY_TYPE type)
    {
        return m_ActivityStatusList.Find(status => GetActivityTypeById(status.activityId) == type);
    }

    // 0 when the list holds no activity of the type.
    public int GetActivityIdByType(ACTIVITY_TYPE type)
    {
        PlayerActivityStatus status = GetActivityStatusByType(type);
        return status == null ? 0 : status.activityId;
    }

    public ActivityStaticData GetActivityStaticDataById(int activityId)
    {
        return GlobalFunc.GetStaticDataById<ActivityStaticData>(activityId);
    }

    public ACTIVITY_TYPE GetActivityTypeById(int activityId)
    {
        ActivityStaticData data = GetActivityStaticDataById(activityId);
        return data == null ? ACTIVITY_TYPE.None : data.ActivityType;
    }

    /// <summary>
    /// A listed activity has its page in the activity centre, except the auctions, which have
    /// their own window.
    /// </summary>
    public bool IsInActivityCenter(int activityId)
    {
        ACTIVITY_TYPE type = GetActivityTypeById(activityId);
        return GetActivityStatusById(activityId) != null && type != ACTIVITY_TYPE.Auction && type != ACTIVITY_TYPE.AuctionDark;
    }

    // Only the online-time gift tells its claimable targets.
    public bool HasAvailableRewardsOfActivity(int activityId)
    {
        return activityId == TotalOnlineGiftData.ActivityId && TotalOnlineGiftData.TargetStatus != null
            && TotalOnlineGiftData.TargetStatus.Contains(ACTIVITY_TARGET_STATUS_TYPE.COMPLETED);
    }

    // Null until the first month-card state notice.
    public MonthCardData MonthCardData;

    public readonly LoveDateData LoveDateData = new LoveDateData();
    public readonly CoupleDateData CoupleDateData = new CoupleDateData();

    // Whether date invitations pop up; the entry screen's toggle turns them off.
    public bool ShowLoverDateInviteBox { get; set; } = true;

    public Dictionary<int, LoverDateExchangeConf> LoverDateExchangeStaticDic
    {
        get
        {
            Dictionary<int, LoverDateExchangeConf> dic = new Dictionary<int, LoverDateExchangeConf>();
            foreach (LoverDateExchangeConf conf in StaticDataVisitor.Instance.GetDataEnumerator<LoverDateExchangeConf>())
            {
                dic[conf.Id] = conf;
            }
            return dic;
        }
    }

    // The first activity row of the type, listed or not.
    public ActivityStaticData GetActivityStaticDataByType(ACTIVITY_TYPE type)
    {
        foreach (ActivityStaticData data in StaticDataVisitor.Instance.GetDataEnumerator<ActivityStaticData>())
        {
            if (data.ActivityType == type)
            {
                return data;
            }
        }
        return null;
    }

    public IndianaItemEntry GetLuckTreasureConfsById(int entryId)
    {
        return GlobalFunc.GetStaticDataById<IndianaItemEntry>(entryId);
    }
}
