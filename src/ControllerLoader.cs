/*
 * Loads a song's animator controller. Each LoadController call creates a new loader for the
 * lowercased song name's .ctl file under s_AniMidDir, with no sharing. GetController loads the
 * asset with the song name's original case from the bundle, and returns null until the bundle has
 * loaded. ReleaseController marks the loader unused.
 */
using UnityEngine;

/// <summary>
/// Loads a song's dance animator controller from the animation folder.
/// </summary>
public class ControllerLoader : AssetLoader
{
    private string m_strMusicName;

    private ControllerLoader(string strMusicName, string strPath) : base(strPath)
    {
        m_strMusicName = strMusicName;
    }

    public static ControllerLoader LoadController(string strMusicName)
    {
        return new ControllerLoader(strMusicName, ResPath(GlobalDefine.s_AniMidDir + "/" + strMusicName.ToLower() + ".ctl"));
    }

    public RuntimeAnimatorController GetController()
    {
        return m_AssetBundle != null ? m_AssetBundle.LoadAsset<RuntimeAnimatorController>(m_strMusicName) : null;
    }

    public void ReleaseController()
    {
        AssetNoUse();
    }
}
