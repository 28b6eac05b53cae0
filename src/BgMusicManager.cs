/// <summary>
/// Background music: which music plays, paused or not, and the player's music switch. The host
/// plays no sound, so the state is all there is.
/// </summary>
public class BgMusicManager
{
    private static BgMusicManager s_Instance = null;
    public static BgMusicManager Instance
    {
        get
        {
            if (s_Instance == null)
                s_Instance = new BgMusicManager();
            return s_Instance;
        }
    }

    public EBgMusicType CurMusicType { get; private set; }
    public bool IsPaused { get; private set; }
    public bool EnableBgMusic { get; set; } = true;

    public void PlayBgMusic(EBgMusicType type, int index, bool loop)
    {
        CurMusicType = type;
        IsPaused = false;
    }

    public void PauseCurMusic()
    {
        IsPaused = true;
    }

    public void ClearData()
    {
        CurMusicType = EBgMusicType.None;
        IsPaused = false;
    }

    public void Update()
    {
    }
}
