/*
 * Shares one TextureLoader per resolved path. LoadTexture returns the cached loader and counts
 * another use, or creates and caches a new one. ReleaseTexture drops a use. OnLoaderUseless takes
 * the loader out of the cache, so the next load of that path creates a fresh loader.
 */
using System.Collections.Generic;

/// <summary>
/// Use-counted texture bundles keyed by their path under the app folder (AppDir, else BakDir).
/// </summary>
public class TextureLoader : AssetLoader
{
    private TextureLoader(string strTexturePath) : base(strTexturePath)
    { }

    private static Dictionary<string, TextureLoader> s_AllTexture = new Dictionary<string, TextureLoader>();

    public static TextureLoader LoadTexture(string strRelativePath)
    {
        // The cache key is the resolved path, so relative paths that resolve to the same file
        // share a loader.
        string strPath = ResPath(strRelativePath);
        TextureLoader textureLoader = null;
        if (s_AllTexture.TryGetValue(strPath, out textureLoader))
        {
            textureLoader.AssetInUse();
        }
        else
        {
            textureLoader = new TextureLoader(strPath);
            s_AllTexture.Add(strPath, textureLoader);
        }
        return textureLoader;
    }

    public void ReleaseTexture()
    {
        AssetNoUse();
    }

    protected override void OnLoaderUseless()
    {
        s_AllTexture.Remove(m_strAssetPath);
    }
}
