namespace StaticData
{
    /// <summary>
    /// The kind of an activity (ActivityStaticData.ActivityType); a detail page shows one kind.
    /// </summary>
    public enum ACTIVITY_TYPE
    {
        None,
        SevenDayTarget,
        MallRecommend,
        Auction,
        AuctionDark,
        SecretZone,
        Couple,
        ShoppingStreet,
        StarDance,
        DiscountGiftPackage,
        TotalOnlineGift,
        MonthCard,
        CoupleDate,
        Indiana,
        OnlineReward,
    }
}
