/// <summary>
/// Novice-guide state; the guide steps are added with the guide processes.
/// </summary>
public class GuideData
{
    private static GuideData s_Instance = null;
    public static GuideData Instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = new GuideData();
            }
            return s_Instance;
        }
    }

    public void ClearData()
    {
    }
}
