/// <summary>
/// What the item detail panel shows.
/// </summary>
public class ItemDetailViewModel
{
    public int ItemId;
    public bool CanBuy;
    public bool ShowModel;
}
