/*
 * Keeps one shared AttachLoader per resolved accessory file, keyed by its full path, and hands out
 * clones of its attached objects. LoadAccessory resolves the path, then reuses or creates the
 * loader. ReleaseAccessory drops one use, and when the base class reports the loader useless, the
 * loader removes itself from the shared table.
 */
using System.IO;
using System.Collections.Generic;
using UnityEngine;

public class AccessoryLoader : AttachLoader
{
    private AccessoryLoader(string strAccessoryName, string strAccessoryPath, string strAllyPath)
        : base(strAccessoryName, strAccessoryPath, strAllyPath)
    { }

    private static Dictionary<string, AccessoryLoader> s_AllAccessory = new Dictionary<string, AccessoryLoader>();
    public static AccessoryLoader LoadAccessory(string strAccessoryName)
    {
        AccessoryLoader accessoryLoader = null;

        // Names are lowercased, so "Hat01" and "hat01" both resolve to "hat01.drs" and "hat01_i".
        string strAccessoryPath = GlobalDefine.AppDir + GlobalDefine.s_DressMidDir + "/" + strAccessoryName.ToLower() + ".drs";
        string strAllyPath = GlobalDefine.AppDir + GlobalDefine.s_DressMidDir + "/" + strAccessoryName.ToLower() + "_i";

        // Only the .drs file is checked. When it is missing under AppDir, both paths switch to
        // BakDir together, whatever exists for the _i path.
        if (!File.Exists(strAccessoryPath))
        {
            strAccessoryPath = GlobalDefine.BakDir + GlobalDefine.s_DressMidDir + "/" + strAccessoryName.ToLower() + ".drs";
            strAllyPath = GlobalDefine.BakDir + GlobalDefine.s_DressMidDir + "/" + strAccessoryName.ToLower() + "_i";
        }

        // A hit counts one more use instead of building a second loader, so each LoadAccessory
        // call should be matched by one ReleaseAccessory.
        if (s_AllAccessory.ContainsKey(strAccessoryPath))
        {
            accessoryLoader = s_AllAccessory[strAccessoryPath];
            accessoryLoader.AssetInUse();
        }
        else
        {
            accessoryLoader = new AccessoryLoader(strAccessoryName.ToLower(), strAccessoryPath, strAllyPath);
            s_AllAccessory.Add(strAccessoryPath, accessoryLoader);
        }
        return accessoryLoader;
    }

    public void ReleaseAccessory()
    {
        AssetNoUse();
    }

    public List<GameObject> CloneAccessory()
    {
        return CloneAttach();
    }

    protected override void OnLoaderUseless()
    {
        s_AllAccessory.Remove(m_strAssetPath);
    }
}
