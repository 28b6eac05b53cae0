/// <summary>
/// One wanted body part: the item, its art and its accessory animations.
/// </summary>
public class FigureInfo
{
    public int m_nFigureID = 0;
    public string m_strFigureRes = null;
    public string m_strIdleAni = null;
    public string m_strSpecialAni = null;
}
