using System;

/// <summary>
/// The server's clock: the local clock shifted by the offset of the last server time received.
/// </summary>
public class ServerTime
{
    private static ServerTime s_Instance = null;
    public static ServerTime Instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = new ServerTime();
            }
            return s_Instance;
        }
    }

    private TimeSpan m_Offset = TimeSpan.Zero;

    public DateTime CurServerTime
    {
        get { return DateTime.Now + m_Offset; }
    }

    public void ResetServerTime(DateTime serverTime)
    {
        m_Offset = serverTime - DateTime.Now;
    }
}
