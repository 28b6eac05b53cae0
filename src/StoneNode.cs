/// <summary>
/// A link of a gem chain: the item made from this one (ParentId) and what this one is made from.
/// </summary>
public class StoneNode
{
    public int ParentId;
    public int needId;
    public int needCount;
}
