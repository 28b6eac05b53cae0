using Protocols;

/// <summary>
/// What the auction window opens on: an activity, and the sex whose lots it shows.
/// </summary>
public class AuctionShowInfo
{
    public int toShowActivityId;
    public ESex toShowSex;
}
