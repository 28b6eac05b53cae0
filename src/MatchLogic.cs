/// <summary>
/// Match state of the client; holds the music a match loaded.
/// </summary>
public class MatchLogic
{
    private static MatchLogic s_MatchLogic = null;
    public static MatchLogic matchlogic
    {
        get
        {
            if (s_MatchLogic == null)
                s_MatchLogic = new MatchLogic();
            return s_MatchLogic;
        }
    }

    public string MatchMusic { get; private set; }

    public void ReleaseMatchMusic()
    {
        MatchMusic = null;
    }
}
