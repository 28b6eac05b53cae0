/// <summary>
/// The date event's view of the player's couple.
/// </summary>
public class CoupleDateLogic
{
    private static CoupleDateLogic s_Instance = null;
    public static CoupleDateLogic Instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = new CoupleDateLogic();
            }
            return s_Instance;
        }
    }

    public bool HasCouple()
    {
        return CoupleLogic.Instance.MyCoupleData.GetCoupleData() != null;
    }
}
