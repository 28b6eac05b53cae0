using UnityEngine;

/// <summary>
/// The skeleton bundle, loaded once and kept; each body clones its own skeleton from it.
/// </summary>
public class BoneLoader : AssetLoader
{
    private static BoneLoader s_BoneLoader = null;

    private BoneLoader(string strPath) : base(strPath)
    { }

    public static BoneLoader LoadBone()
    {
        if (s_BoneLoader == null)
        {
            s_BoneLoader = new BoneLoader(ResPath(GlobalDefine.s_DressMidDir + "/bone.drs"));
        }
        return s_BoneLoader;
    }

    public static GameObject CloneBone()
    {
        GameObject bone = (GameObject)Object.Instantiate(s_BoneLoader.m_AssetBundle.mainAsset);
        bone.name = "Bone";
        return bone;
    }
}
