using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A bundle of parts to attach to a body, with its ally bundle. The bundle's Holder assets named
/// after a part ("_bone", "_pos", "_rot") tell where the part sits; a blank one means the pivot.
/// </summary>
public class AttachLoader : AssetLoader
{
    protected string m_strAttachName;
    private AllyLoader m_AllyLoader;

    public AttachLoader(string strAttachName, string strAttachPath, string strAllyPath)
        : base(strAttachPath)
    {
        m_strAttachName = strAttachName;
        m_AllyLoader = AllyLoader.LoadAlly(strAllyPath);
    }

    protected override bool IsPreprocDone()
    {
        return m_AllyLoader.AssetReady;
    }

    protected override void OnAssetRelease()
    {
        m_AllyLoader.ReleaseAlly();
        base.OnAssetRelease();
    }

    /// <summary>
    /// A copy of the main asset, named as the asset; none when the bundle did not load.
    /// </summary>
    public List<GameObject> CloneAttach()
    {
        List<GameObject> goList = new List<GameObject>();
        GameObject asset = m_AssetBundle != null ? m_AssetBundle.mainAsset as GameObject : null;
        if (asset != null)
        {
            GameObject go = (GameObject)Object.Instantiate(asset);
            go.name = asset.name;
            goList.Add(go);
        }
        return goList;
    }

    public string GetAssignBoneName(GameObject go)
    {
        return m_AssetBundle.LoadAsset<Holder_String>(go.name + "_bone").m_strStringContent;
    }

    public Vector3 GetAssignBonePosition(GameObject go)
    {
        return m_AssetBundle.LoadAsset<Holder_Vector3>(go.name + "_pos").m_VectorContent;
    }

    public Vector3 GetAssignBoneRotation(GameObject go)
    {
        return m_AssetBundle.LoadAsset<Holder_Vector3>(go.name + "_rot").m_VectorContent;
    }
}
