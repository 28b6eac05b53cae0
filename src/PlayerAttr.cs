/// <summary>
/// Holds a player's attribute data.
/// </summary>
public class PlayerAttr
{
    public PlayerAttrData AttrData = null;
}
