/// <summary>
/// What the item detail panel shows: the item, whether it offers buying, whether it shows the model.
/// </summary>
public class ItemDetailViewModel
{
    public int ItemId;
    public bool CanBuy;
    public bool ShowModel;
}
