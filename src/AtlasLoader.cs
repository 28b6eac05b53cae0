/*
 * Keeps at most one AtlasLoader per atlas name in a static table. LoadAtlas reuses an existing
 * loader and counts one more use, or creates a new one for the lowercased .atl path. ReleaseAtlas
 * counts one use down. When the base loader reports it useless, the name leaves the table, and the
 * next load builds a fresh loader.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Use-counted sprite atlases keyed by name; a sprite is looked up in the atlas bundle.
/// </summary>
public class AtlasLoader : AssetLoader
{
    private static Dictionary<string, AtlasLoader> s_AllAtlas = new Dictionary<string, AtlasLoader>();

    public string AtlasName { get; private set; }

    /// <summary>
    /// The path is lowercased but the table key is not, so "UI" and "ui" become two entries that
    /// point at the same file.
    /// </summary>
    private AtlasLoader(string strAtlasName) : base(ResPath("/Atlas/" + strAtlasName.ToLower() + ".atl"))
    {
        AtlasName = strAtlasName;
    }

    public static AtlasLoader LoadAtlas(string strAtlasName)
    {
        AtlasLoader atlasLoader = null;
        if (s_AllAtlas.TryGetValue(strAtlasName, out atlasLoader))
        {
            atlasLoader.AssetInUse();
        }
        else
        {
            atlasLoader = new AtlasLoader(strAtlasName);
            s_AllAtlas.Add(strAtlasName, atlasLoader);
        }
        return atlasLoader;
    }

    public Sprite GetSprite(string strSpriteName)
    {
        // Returns null until the bundle has loaded.
        return m_AssetBundle != null ? m_AssetBundle.LoadAsset<Sprite>(strSpriteName) : null;
    }

    public void ReleaseAtlas()
    {
        AssetNoUse();
    }

    protected override void OnLoaderUseless()
    {
        s_AllAtlas.Remove(AtlasName);
    }
}
