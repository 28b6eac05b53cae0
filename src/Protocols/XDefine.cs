/*
 * Declares the shared named integer codes for the Protocols namespace. These are enumerations for
 * money sources, payment and order states, scenes, quests, ranks, and wedding and guild features,
 * plus two interfaces describing reward items and their configuration. Most enums take implicit
 * values counting up from zero in declaration order, so inserting or reordering a member renumbers
 * every member after it. Others pin explicit numbers, and a few narrow the underlying type to byte
 * or short. Only EScrapeOp carries the protobuf-net contract attribute, which is what the ProtoBuf
 * import serves.
 */
using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// Values are implicit, so None is 0 and each following tag is one higher, ending with
    /// OnlineReward at 54. Appending new tags at the end keeps existing numbers unchanged, while
    /// inserting one mid-list shifts all later ones.
    /// </summary>
    public enum EMoneyTag
    {
        None,
        Quset,
        Mall,
        Mail,
        GM,
        DanceGroup,
        VIP,
        DanceLoot,
        SignIn,
        ItemExchange,
        SevenDayCrazy,
        SevenDayTarget,
        TotalOnline,
        TotalRechage,
        TotalConsum,
        TotalOnlineGift,
        LevelUpReward,
        FirstChargeReward,
        GiftCodeExchange,
        Roulette,
        Compensate,
        ShoppingStreet,
        RouletteExchange,
        DayRecharge,
        Recharge,
        FirstRechargeReward,
        RechargeActivityReward,
        DiscountBuy,
        StarDance,
        DailyActivity,
        Share,
        Chest,
        GiftPackage,
        SecretZone,
        ScrapeLottery,
        RedEnvelope,
        CoupleDate,
        MomoMember,
        DanceGroupWar,
        MonthCard,
        DiscountGiftPackage,
        SevenDayLogin,
        GuildBoss,
        Auction,
        DarkAuction,
        WeddingRedEnvelope,
        DramaQuest,
        DramaCamp,
        DramaRush,
        DramaStage,
        VipFirstDay,
        VipLevelup,
        CleanLastDay,
        FreshVipFairy,
        OnlineReward,
    }

    public enum EOnlineRewardState
    {
        CanNotGetReward,
        CanGetReward,
        AlreadyGetGetReward,
    }

    public enum EOrderState
    {
        Created,
        Paid,
        Distributed,
        Notified,
        Exception,
    }

    /// <summary>
    /// Every member is numbered explicitly, so the gaps (22 to 30, 35, 37, 44, 45, 47, 48 and 58 to
    /// 504) are simply unnamed. Casting such a number to EPID still succeeds, because C# enums
    /// accept any int.
    /// </summary>
    public enum EPID
    {
        None = 0,
        Y1 = 1,
        Y2 = 2,
        Y3 = 3,
        Y4 = 4,
        Y5 = 5,
        Y6 = 6,
        Y7 = 7,
        Y8 = 8,
        Y9 = 9,
        Y10 = 10,
        Y11 = 11,
        Y12 = 12,
        Y13 = 13,
        Y14 = 14,
        Y15 = 15,
        Y16 = 16,
        Y17 = 17,
        Y18 = 18,
        Y19 = 19,
        Y20 = 20,
        Y21 = 21,
        Y31 = 31,
        Y32 = 32,
        Y33 = 33,
        Y34 = 34,
        Y36 = 36,
        Y38 = 38,
        Y39 = 39,
        Y40 = 40,
        Y41 = 41,
        Y42 = 42,
        Y43 = 43,
        Y46 = 46,
        Y49 = 49,
        Y50 = 50,
        Y51 = 51,
        Y52 = 52,
        Y53 = 53,
        Y54 = 54,
        MOMO = 55,
        Internal = 56,
        YTest = 57,
        TW = 505,
        /// <summary>
        /// Max sits one above the largest named value, TW at 505, rather than at the member count.
        /// </summary>
        Max = 506,
    }

    public enum EPTYPE
    {
        Internal,
        MomoSDK,
        MultiSDK,
    }

    /// <summary>
    /// Success is 0 and every error code runs contiguously from 100 to 105, so any nonzero value
    /// here is an error.
    /// </summary>
    public enum EPayErrCode
    {
        Success = 0,
        App_Trade_NO_Not_Found = 100,
        Invalid_Param = 101,
        Product_ID_Not_Same = 102,
        UID_Not_Same = 103,
        Invalid_Order_State = 104,
        Result_Param_Not_Success = 105,
    }

    public enum EPayType
    {
        None,
        CouponOrCurrencyM,
        CurrencyM,
        CurrencyG,
        OnlyCurrencyM,
        PriorBlindCurrencyM,
    }

    public enum EPlayWay
    {
        None,
        Normal,
        Love,
        /// <summary>
        /// As with ESex, ERoundRank, TeamId and similar enums in this file, the trailing Max member
        /// equals the number of members before it, here 3.
        /// </summary>
        Max,
    }

    public enum EPlayerInfoType
    {
        None,
        SystemSetting,
        Attr,
        Buff,
    }

    public enum EPlayerMapLocation
    {
        WORLD,
        DANCELOBBY,
        DANCEWAITROOM,
        DANCESCENE,
        WEDDINGHALL,
        WEDDINGROOM,
        WEDDINGSCENE,
        NOVICETEACH,
        GBSCENE,
        GUILDBOSSLOBBY,
        GUILDBOSSSTAGE,
        DRAMASTAGE,
    }

    public enum EPlayerSettingType
    {
        None,
        BackgroundMusic,
        GameSound,
        StrangerInvite,
        ApplyForCouple,
        DancePerspective,
        CloseScene,
        ClothSpecialEffects,
        AutoReady,
        MusicVideo,
    }

    public enum EPlayerShareType
    {
        None,
        Mall,
        WaitRoom,
        WeddingScene,
        UpGrade,
        Photo,
        Wish,
        Bag,
        DanceEnd,
        WedidngStartScene,
        Rank,
        Max,
    }

    public enum EPositionState
    {
        None,
        Male,
        Female,
        Closed,
    }

    public enum EQuestFlag
    {
        Not_Completed,
        Completed,
        Rewarded,
    }

    public enum EQuestType
    {
        Invalid,
        Greeting,
        LoverModeDance,
        LoverSuitDance,
        Max,
    }

    public enum ERankTrend
    {
        UnChanged,
        In,
        Out,
        Up,
        Down,
    }

    public enum ERelationType
    {
        None,
        Friend,
        Black,
        Stranger,
    }

    public enum ERoundRank
    {
        Miss,
        Bad,
        Good,
        Great,
        Perfect,
        Max,
    }

    public enum ERushState
    {
        None,
        Rushing,
        Rewardable,
    }

    public enum ESceneTypeDef
    {
        None,
        DanceLobby,
        DanceScene,
        WeddingLobby,
        WeddingScene,
        GroupWarDance,
        GroupWarLobby,
        GuildBossScene,
        DramaStageScene,
    }

    /// <summary>
    /// This is the only enum here marked ProtoContract. Its members start at 1, so
    /// default(EScrapeOp), which is 0, matches no named value.
    /// </summary>
    [ProtoContract]
    public enum EScrapeOp
    {
        SCRAPE_OP_ONE = 1,
        SCRAPE_OP_ALL = 2,
    }

    public enum ESearchFriendCondition
    {
        None,
        Name,
        MoMoId,
    }

    public enum ESex
    {
        None,
        Male,
        Female,
        Max,
    }

    public enum ETipType
    {
        Announce,
        Tieshi,
        Bubble,
    }

    public enum EVipDueTimeState
    {
        None,
        OverDue,
        LessThanOneDay,
        LessThanThreeDay,
    }

    public enum EVipRewardType
    {
        EveryDay,
        UpGrade,
    }

    public enum EVipSFState
    {
        Add,
        Open,
        Close,
        Remove,
    }

    /// <summary>
    /// Backed by byte, so values fit 0 to 255. The named fairies run 1 to 4 with Max at 5, leaving
    /// 0 unnamed.
    /// </summary>
    public enum EVipSpecialFairy : byte
    {
        Secretary = 1,
        Cupid = 2,
        DanceGroupStar = 3,
        FuluStar = 4,
        Max = 5,
    }

    public enum EWeddingScenePlayerState
    {
        None,
        ToStart,
        Start,
        ToEnd,
        End,
    }

    public enum EWeddingScenePlayerStatus
    {
        None,
        Host,
        Guest,
        Bride,
        Bridesmaid,
        Groom,
        Groomsman,
        Audiance,
    }

    /// <summary>
    /// Explicit numbers leave a gap between InCeremony at 2 and CountDownToDestroy at 99, so values
    /// 3 to 98 are unnamed.
    /// </summary>
    public enum EWeddingSceneState
    {
        None = 0,
        Idle = 1,
        InCeremony = 2,
        CountDownToDestroy = 99,
    }

    public enum EWeddingSceneType
    {
        None,
        Normal,
    }

    public enum EnvelopeOpType
    {
        Init,
        Set,
        Del,
    }

    public enum EnvelopeType
    {
        Advanced,
        Normal,
        Small,
        Count,
    }

    /// <summary>
    /// Backed by short so it can hold Invalid as -1 alongside positive ids. Currencies occupy 1 to
    /// 4, RoleExp is 10, and dance group resources run 101 to 105.
    /// </summary>
    public enum GameResourceTypes : short
    {
        None = 0,
        CurrencyG = 1,
        CurrencyM = 2,
        Coupon = 3,
        VipDiscountLimit = 4,
        RoleExp = 10,
        DanceGroupHonour = 101,
        DanceGroupBoom = 102,
        DanceGroupExploit = 103,
        DanceGroupResource = 104,
        DanceGroupMemberContribution = 105,
        /// <summary>
        /// Start and End bound a block of numbers. The values between them, 201 to 254, have no
        /// names of their own but are still legal values of this enum.
        /// </summary>
        DramaCampFriendShipStart = 200,
        DramaCampFriendShipEnd = 255,
        Invalid = -1,
    }

    public enum GateGroupCatagory
    {
        None,
        World,
        Line,
        Zone,
        City,
        DanceGroup,
        Room,
        WorldMap,
        MessageBox,
        Reserverd6,
    }

    public enum GuildBossPhase
    {
        None,
        SelectBoss,
        Scount,
        Start,
        Idle,
    }

    /// <summary>
    /// Implementers expose item id, count and duration as read-write ints. The interface sets no
    /// range on them, so zero or negative values are not rejected here.
    /// </summary>
    public interface ICommonGameItem
    {
        int ItemId { get; set; }
        int ItemCount { get; set; }
        int ItemDuration { get; set; }
    }

    /// <summary>
    /// Pairs separate male and female item list strings with a single RewardItem. SetCommonItem
    /// takes no arguments and returns void.
    /// </summary>
    public interface ICommonGameItemConfig
    {
        string MaleItemList { get; set; }
        string FemaleItemList { get; set; }
        RewardItem CommonItem { get; set; }
        void SetCommonItem();
    }

    public enum QueryPlayerRange
    {
        NotInAnyScene,
        InLobby,
        All,
    }

    public enum QuestCatalogues : byte
    {
        None,
        MainLine,
        BranchLine,
        Daily,
        Weekly,
        Guild,
        Activity,
        Lover,
    }

    /// <summary>
    /// Starts at 1, so 0 is not a named period.
    /// </summary>
    public enum RANK_PERIOD_TYPE
    {
        LASTWEEK = 1,
        CURRWEEK = 2,
        TOTAL = 3,
    }

    /// <summary>
    /// Named kinds run 1 to 9. After them, Begin/End pairs mark the numeric blocks 10 to 30 and 50
    /// to 70, whose inner values carry no names, with Gorgeous at 41 between the blocks. MAX at 71
    /// is one past CampStageEnd.
    /// </summary>
    public enum RANK_TYPE
    {
        CONSUME = 1,
        CONTRIBUTE = 2,
        HORN = 3,
        POPULARITY = 4,
        EXP = 5,
        COUPLE = 6,
        ENVELOPE = 7,
        CoupleBlessingValue = 8,
        WeddingCeremonyBlessingValue = 9,
        CampBegin = 10,
        CampEnd = 30,
        Gorgeous = 41,
        CampStageBegin = 50,
        CampStageEnd = 70,
        MAX = 71,
    }

    public enum ReportType
    {
        None,
        Damage,
        KillBoss,
        OpenNewStage,
        FirstFight,
        PassAllStage,
    }

    public enum SEVEN_DAY_TARGET_TYPE : byte
    {
        RoleLevel = 1,
        DanceGrade = 2,
        FriendsNum = 3,
        JoinDancegroup = 4,
        Roulette = 5,
    }

    public enum SelectBossActor
    {
        None,
        Egg,
        Stage,
        All,
        Role,
        Mod,
    }

    /// <summary>
    /// Numbered from 1, so the default value 0 is not one of the three statuses.
    /// </summary>
    public enum ShoppingStreetStatus
    {
        UnAvaliable = 1,
        Avaliable = 2,
        Claimed = 3,
    }

    public enum SkinColour
    {
        White,
        Yellow,
        Black,
        MaxColour,
    }

    /// <summary>
    /// Each switchable system has a fixed id from 1 to 30 with no gaps, so the numbers stay stable
    /// if members are reordered.
    /// </summary>
    public enum SystemOnOffType
    {
        Ceremony = 1,
        Exihibition = 2,
        GuildRedEnvelopes = 3,
        GuildMission = 4,
        GuildActivty = 5,
        GuildTask = 6,
        GuildDoodle = 7,
        GuildSign = 8,
        GuildDonateRes = 9,
        GuildDonateEtiquette = 10,
        GuildMall = 11,
        GuildBoss = 12,
        GuildBattle = 13,
        Build = 14,
        HalosProduce = 15,
        GemstoneProduce = 16,
        Drama = 17,
        DramaStrength = 18,
        DramaPrestige = 19,
        MonthCard = 20,
        DailyActivity = 21,
        SevenDayCrazy = 22,
        StarDance = 23,
        Email = 24,
        Vip = 25,
        VipPackage = 26,
        MoMoVip = 27,
        GiftCode = 28,
        Share = 29,
        WeddingRedEnvelope = 30,
    }

    public enum TIME_TYPE
    {
        HOUR,
        DAY,
        WEEK,
        MONTH,
    }

    public enum TeamId
    {
        None,
        Team1,
        Team2,
        Count,
    }

    public enum TeamOpCode
    {
        LeaveTeam,
        JoinTeam1,
        JoinTeam2,
    }

    public enum WedingEnvelopeType
    {
        Invalid,
        Normal,
        Advanced,
        Honourable,
        Max,
    }

    /// <summary>
    /// Numbered from 1, so 0 names no stage kind.
    /// </summary>
    public enum eStageKind
    {
        StageKindNormal = 1,
        StageKindGroupWar = 2,
    }
}
