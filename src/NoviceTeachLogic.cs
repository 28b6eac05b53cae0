/// <summary>
/// The novice teaching; LoginLogic releases its resources when the world loads after it.
/// </summary>
public class NoviceTeachLogic : LogicModule
{
    private static NoviceTeachLogic s_NoviceTeachLogic = null;
    public static NoviceTeachLogic Instance
    {
        get
        {
            if (s_NoviceTeachLogic == null)
            {
                s_NoviceTeachLogic = new NoviceTeachLogic();
            }
            return s_NoviceTeachLogic;
        }
    }

    // The teaching's scene and music are not in the program, so nothing is held to release.
    public void ReleaseRes()
    {
    }
}
