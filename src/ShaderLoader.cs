/// <summary>
/// The shader bundle, loaded once and kept.
/// </summary>
public class ShaderLoader : AssetLoader
{
    private static ShaderLoader s_ShaderLoader = null;

    private ShaderLoader(string strPath) : base(strPath)
    { }

    public static ShaderLoader LoadShader()
    {
        if (s_ShaderLoader == null)
        {
            s_ShaderLoader = new ShaderLoader(ResPath("/Shader/shader.shd"));
        }
        return s_ShaderLoader;
    }
}
