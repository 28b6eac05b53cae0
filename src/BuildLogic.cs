using StaticData;

/// <summary>
/// Halo making: the gorgeous value of each halo, keyed by its item id.
/// </summary>
public class BuildLogic
{
    private static BuildLogic s_Instance = null;
    public static BuildLogic Instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = new BuildLogic();
            }
            return s_Instance;
        }
    }

    public HalosGorgeousConf GetHaloCorgeousByItemId(int itemId)
    {
        return GlobalFunc.GetStaticDataById<HalosGorgeousConf>(itemId);
    }
}
