using System.IO;
using UnityEngine;

/// <summary>
/// Loads one asset bundle from a file and counts its users: it starts with one use, AssetInUse adds
/// one, AssetNoUse gives one back and the last one unloads the bundle. A missing file leaves
/// m_AssetBundle null once the load is done.
/// </summary>
public class AssetLoader
{
    public AssetBundle m_AssetBundle = null;
    public string m_strAssetPath;
    private AssetBundleCreateRequest m_Request;
    private bool m_bDownloaded = false;
    private int m_nUseCount = 1;

    public AssetLoader(string strAssetPath)
    {
        m_strAssetPath = strAssetPath;
        m_Request = AssetBundle.LoadFromFileAsync(strAssetPath);
    }

    /// <summary>
    /// A path under AppDir when that file exists, else the same path under BakDir.
    /// </summary>
    public static string ResPath(string strRelativePath)
    {
        string strPath = GlobalDefine.AppDir + strRelativePath;
        return File.Exists(strPath) ? strPath : GlobalDefine.BakDir + strRelativePath;
    }

    public bool AssetReady
    {
        get
        {
            if (!m_bDownloaded && m_Request.isDone)
            {
                m_bDownloaded = true;
                m_AssetBundle = m_Request.assetBundle;
                OnAssetDownload();
            }
            return m_bDownloaded && IsPreprocDone();
        }
    }

    public void AssetInUse()
    {
        ++m_nUseCount;
    }

    public void AssetNoUse()
    {
        if (--m_nUseCount == 0)
        {
            OnAssetRelease();
            OnLoaderUseless();
        }
    }

    protected virtual bool IsPreprocDone()
    {
        return true;
    }

    protected virtual void OnAssetDownload()
    {
    }

    protected virtual void OnAssetRelease()
    {
        if (m_AssetBundle != null)
        {
            m_AssetBundle.Unload(false);
            m_AssetBundle = null;
        }
    }

    protected virtual void OnLoaderUseless()
    {
    }
}
