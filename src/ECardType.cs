/// <summary>
/// The kind of a subscription card (MonthCardData.CardId); its name is sent to the platform.
/// </summary>
public enum ECardType
{
    Month,
    Season,
    Week,
}
