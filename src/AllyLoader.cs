/*
 * Caches one loader per ally bundle path and, once the bundle downloads, starts texture loads for
 * the names listed in it. LoadAlly reuses or creates the loader. Preprocessing counts as done only
 * when every texture loader it started is ready. Releasing the asset releases those textures
 * before the base release runs, and a useless loader removes itself from the shared table.
 */
using System.Collections.Generic;
using UnityEngine;

public class AllyLoader : AssetLoader
{
    private AllyLoader(string strAllyPath) : base(strAllyPath)
    { }

    private List<TextureLoader> m_TexLoaders = new List<TextureLoader>();

    private static Dictionary<string, AllyLoader> s_AllAlly = new Dictionary<string, AllyLoader>();
    public static AllyLoader LoadAlly(string strAllyPath)
    {
        AllyLoader allyLoader = null;
        if (s_AllAlly.ContainsKey(strAllyPath))
        {
            allyLoader = s_AllAlly[strAllyPath];
            allyLoader.AssetInUse();
        }
        else
        {
            allyLoader = new AllyLoader(strAllyPath);
            s_AllAlly.Add(strAllyPath, allyLoader);
        }
        return allyLoader;
    }

    public void ReleaseAlly()
    {
        AssetNoUse();
    }

    protected override bool IsPreprocDone()
    {
        bool bFinished = true;
        // An empty list leaves the result true, so a bundle without an allytex_ list finishes
        // preprocessing at once.
        for (int i = 0; i < m_TexLoaders.Count; ++i)
        {
            bFinished &= m_TexLoaders[i].AssetReady;
        }
        return bFinished;
    }

    protected override void OnAssetDownload()
    {
        base.OnAssetDownload();
        if (m_AssetBundle != null)
        {
            Holder_ArString arStringHolder = m_AssetBundle.mainAsset as Holder_ArString;
            // Only a main asset of type Holder_ArString whose name starts with "allytex_" starts
            // texture loads; any other bundle adds none.
            if (arStringHolder != null && arStringHolder.name.StartsWith("allytex_"))
            {
                for (int i = 0; i < arStringHolder.m_szStringContent.Length; ++i)
                {
                    // Example: an entry "Rose" becomes s_DecorateMidDir + "/rose.tex". No AppDir
                    // or BakDir prefix is added here.
                    string strTexturePath = GlobalDefine.s_DecorateMidDir + "/" + arStringHolder.m_szStringContent[i].ToLower() + ".tex";
                    TextureLoader textureLoader = TextureLoader.LoadTexture(strTexturePath);
                    m_TexLoaders.Add(textureLoader);
                }
            }
        }
    }

    protected override void OnAssetRelease()
    {
        // Releases from the front until the list is empty, so each texture loader added in
        // OnAssetDownload gets one ReleaseTexture.
        while (m_TexLoaders.Count > 0)
        {
            m_TexLoaders[0].ReleaseTexture();
            m_TexLoaders.RemoveAt(0);
        }

        base.OnAssetRelease();
    }

    protected override void OnLoaderUseless()
    {
        s_AllAlly.Remove(m_strAssetPath);
    }
}
