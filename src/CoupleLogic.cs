/// <summary>
/// The main player's couple relation.
/// </summary>
public class CoupleLogic
{
    private static CoupleLogic s_Instance = null;
    public static CoupleLogic Instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = new CoupleLogic();
            }
            return s_Instance;
        }
    }

    /// <summary>
    /// Readonly, so every caller of the singleton shares this one MyCoupleData for the program's
    /// life.
    /// </summary>
    public readonly MyCoupleData MyCoupleData = new MyCoupleData();
}
