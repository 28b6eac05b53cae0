/// <summary>
/// While started, sends a gate heartbeat notice each time the frame time summed by UpdateHeart
/// reaches the interval set in Init.
/// </summary>
public class ClientHeartManager {
    static ClientHeartManager m_Instance;
    bool m_IsStart;
    float m_Time;
    int m_UpdateTime;

    public static ClientHeartManager Instance
    {
        get {
            if (m_Instance == null)
            {
                m_Instance = new ClientHeartManager();
            }
            return m_Instance;
        }
    }

    public void Init(bool isStart, int updateTime)
    {
        m_IsStart = isStart;
        m_Time = 0;
        m_UpdateTime = updateTime;
    }

    public void StopHeart()
    {
        m_IsStart = false;
    }

    public void UpdateHeart()
    {
        if (m_IsStart)
        {
            m_Time += UnityEngine.Time.deltaTime;
            if (m_Time >= m_UpdateTime)
            {
                // Elapsed time resets to zero instead of having the interval subtracted, so any
                // overshoot is dropped. With a 5 second interval and 0.4 s frames, a notice goes
                // out at 5.2 s and the next count starts again from zero.
                m_Time = 0;
                Protocols.GateClientHeartNtf heartNtf = new Protocols.GateClientHeartNtf();
                ClientNet.SendMessage(heartNtf);
            }
        }
    }
}
