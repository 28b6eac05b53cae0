/// <summary>
/// The default skin bundle, loaded once and kept.
/// </summary>
public class SkinLoader : AssetLoader
{
    private static SkinLoader s_SkinLoader = null;

    private SkinLoader(string strPath) : base(strPath)
    { }

    public static SkinLoader LoadDefaultSkin()
    {
        if (s_SkinLoader == null)
        {
            s_SkinLoader = new SkinLoader(ResPath(GlobalDefine.s_DressMidDir + "/skin.drs"));
        }
        return s_SkinLoader;
    }
}
