using System.Collections.Generic;

/// <summary>
/// What a tips box shows: the message, a second line and optional items.
/// </summary>
public class TipsBoxContent
{
    public string Text;
    public string SecondText;
    public List<CommonItemInfo> Items;

    public TipsBoxContent(string text, string second = "", List<CommonItemInfo> items = null)
    {
        Text = text;
        SecondText = second;
        Items = items;
    }
}
