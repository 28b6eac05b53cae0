using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One body part of an item type, built from the item's dress bundle. LoadFigure picks the kind of
/// part by type; other types (the halo) load their bundle but build nothing.
/// </summary>
public class BodyFigure
{
    protected int m_nFigureID = 0;
    protected StaticData.EItemType m_eBodyType = StaticData.EItemType.None;
    protected string m_strBodyRes = null;
    protected AccessoryLoader m_BodyLoader = null;
    protected List<GameObject> m_BodyNodes = new List<GameObject>();
    protected bool m_bHasCreated = false;

    public static BodyFigure LoadFigure(int nFigureID, StaticData.EItemType eBodyType, string strBodyRes)
    {
        BodyFigure bodyFigure = null;
        if (GlobalFunc.IsClothPart(eBodyType))
        {
            bodyFigure = new Body_Cloth();
        }
        else if (GlobalFunc.IsSurfacePart(eBodyType))
        {
            bodyFigure = new Body_Surface();
        }
        else if (GlobalFunc.IsAccessoryPart(eBodyType) || GlobalFunc.IsJewelryPart(eBodyType))
        {
            bodyFigure = new Body_Accessory();
        }
        else
        {
            bodyFigure = new BodyFigure();
        }
        bodyFigure.m_nFigureID = nFigureID;
        bodyFigure.m_eBodyType = eBodyType;
        bodyFigure.m_strBodyRes = strBodyRes;
        bodyFigure.m_BodyLoader = AccessoryLoader.LoadAccessory(strBodyRes);
        return bodyFigure;
    }

    public int FigureID { get { return m_nFigureID; } }
    public StaticData.EItemType BodyType { get { return m_eBodyType; } }
    public string BodyRes { get { return m_strBodyRes; } }
    public bool HasCreated { get { return m_bHasCreated; } }
    public virtual bool BodyReady { get { return m_BodyLoader.AssetReady; } }
    public bool ExistRes { get { return m_BodyLoader.m_AssetBundle != null; } }

    public virtual void CreateFigure(EGameLayer eBodyLayer, bool bUseLightProb)
    {
        // A halo shows only its effects, so only the part kinds are cloned.
        if (GetType() != typeof(BodyFigure))
        {
            m_BodyNodes = m_BodyLoader.CloneAccessory();
        }
        m_bHasCreated = true;
        ChangeLayer(eBodyLayer);
        ChangeLight(bUseLightProb);
    }

    public virtual void ReleaseFigure()
    {
        for (int i = 0; i < m_BodyNodes.Count; ++i)
        {
            Object.Destroy(m_BodyNodes[i]);
        }
        m_BodyNodes.Clear();
        // A released figure holds no resource: the next collection loads the part anew, and a
        // second release (the part is then uninstalled) gives nothing back twice.
        if (m_strBodyRes != null)
        {
            m_BodyLoader.ReleaseAccessory();
            m_strBodyRes = null;
        }
    }

    public void ChangeLayer(EGameLayer eBodyLayer)
    {
        SetLayer(m_BodyNodes, eBodyLayer);
    }

    public void ChangeLight(bool bUseLightProb)
    {
        SetLight(m_BodyNodes, bUseLightProb);
    }

    public static void SetLayer(List<GameObject> nodes, EGameLayer eLayer)
    {
        for (int i = 0; i < nodes.Count; ++i)
        {
            foreach (Transform t in nodes[i].GetComponentsInChildren<Transform>(true))
            {
                t.gameObject.layer = (int)eLayer;
            }
        }
    }

    public static void SetLight(List<GameObject> nodes, bool bUseLightProb)
    {
        for (int i = 0; i < nodes.Count; ++i)
        {
            foreach (Renderer renderer in nodes[i].GetComponentsInChildren<Renderer>(true))
            {
                renderer.useLightProbes = bUseLightProb;
            }
        }
    }

    /// <summary>
    /// Skinned parts (clothes, skin): the bones each renderer was bound to in its bundle.
    /// </summary>
    public string[] GetBindBoneNames(SkinnedMeshRenderer skinNode)
    {
        string[] szBoneNames = new string[skinNode.bones.Length];
        for (int i = 0; i < szBoneNames.Length; ++i)
        {
            szBoneNames[i] = skinNode.bones[i] != null ? skinNode.bones[i].name : string.Empty;
        }
        return szBoneNames;
    }

    protected List<SkinnedMeshRenderer> GetSkinNodes()
    {
        List<SkinnedMeshRenderer> skinNodes = new List<SkinnedMeshRenderer>();
        for (int i = 0; i < m_BodyNodes.Count; ++i)
        {
            skinNodes.Add(m_BodyNodes[i].GetComponent<SkinnedMeshRenderer>());
        }
        return skinNodes;
    }
}
