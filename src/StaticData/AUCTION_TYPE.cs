/*
 * Two auction kinds: AUCTION is 0 and AUCTION_DARK is 1.
 */
namespace StaticData
{
    public enum AUCTION_TYPE
    {
        AUCTION,
        AUCTION_DARK,
    }
}
