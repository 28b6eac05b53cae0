/// <summary>
/// The player's settings.
/// </summary>
public class PlayerSettingsLogic
{
    private static PlayerSettingsLogic s_Instance = null;
    public static PlayerSettingsLogic Instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = new PlayerSettingsLogic();
            }
            return s_Instance;
        }
    }

    private readonly PlayerSettingsData m_PlayerSettingsData = new PlayerSettingsData();

    public PlayerSettingsData GetPlayerSettingsData()
    {
        return m_PlayerSettingsData;
    }
}
