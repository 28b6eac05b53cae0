using System.Collections.Generic;
using StaticData;

public class DramaLogic
{
    private static DramaLogic s_Instance = null;
    public static DramaLogic Instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = new DramaLogic();
            }
            return s_Instance;
        }
    }

    /// <summary>
    /// Seconds left of the rush countdown; GameMain counts it down each frame while positive.
    /// </summary>
    public float m_RushCountdownS = 0f;

    private List<DramaEntry> m_DramaEntryList = new List<DramaEntry>();

    public void InitDramaStaticData()
    {
        m_DramaEntryList = new List<DramaEntry>(StaticDataVisitor.Instance.GetDataEnumerator<DramaEntry>());
    }
}
