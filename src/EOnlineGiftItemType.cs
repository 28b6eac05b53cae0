namespace Utils
{
    /// <summary>
    /// The kinds of online-time gift prizes: a VIP, a luxury or a common prize.
    /// </summary>
    public enum EOnlineGiftItemType
    {
        GiftVip,
        GiftLuxury,
        GiftCommon,
    }
}
