/*
 * Wraps an AccessoryLoader for one effect resource. The constructor starts the load, and
 * EffectReady reports the loader's AssetReady. CreateFigure clones the loaded nodes and then sets
 * their layer and lighting. ReleaseFigure destroys the clones and releases the loader. Each node's
 * bone name, position and rotation are read back from the same loader.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An item effect built from its dress bundle and placed at a bone, on the effect layer.
/// </summary>
public class EffectFigure
{
    private string m_strEffectID;
    private string m_strEffectRes;
    private AccessoryLoader m_EffectLoader;
    /// <summary>
    /// Starts empty, so ReleaseFigure and the layer and light calls work before CreateFigure;
    /// CreateFigure replaces the list with the loader's fresh clones.
    /// </summary>
    private List<GameObject> m_EffectNodes = new List<GameObject>();

    public EffectFigure(string strEffectID, string strEffectRes)
    {
        m_strEffectID = strEffectID;
        m_strEffectRes = strEffectRes;
        m_EffectLoader = AccessoryLoader.LoadAccessory(strEffectRes);
    }

    public string EffectRes { get { return m_strEffectRes; } }
    public bool EffectReady { get { return m_EffectLoader.AssetReady; } }
    public List<GameObject> EffectNodes { get { return m_EffectNodes; } }

    public void CreateFigure(bool bUseLightProb)
    {
        // The list is replaced outright, so ReleaseFigure is what destroys the nodes from an
        // earlier CreateFigure.
        m_EffectNodes = m_EffectLoader.CloneAccessory();
        // Layer and light are set after cloning so they reach the new nodes; ChangeEffectLayer and
        // ChangeLight can re-apply them later.
        ChangeEffectLayer(EGameLayer.Player_Effect);
        ChangeLight(bUseLightProb);
    }

    public string GetAssignBoneName(GameObject node)
    {
        return m_EffectLoader.GetAssignBoneName(node);
    }

    public Vector3 GetAssignBonePosition(GameObject node)
    {
        return m_EffectLoader.GetAssignBonePosition(node);
    }

    public Vector3 GetAssignBoneRotation(GameObject node)
    {
        return m_EffectLoader.GetAssignBoneRotation(node);
    }

    public void ReleaseFigure()
    {
        // Nodes are destroyed before the loader is released. The list is cleared, so a second call
        // destroys nothing.
        for (int i = 0; i < m_EffectNodes.Count; ++i)
        {
            Object.Destroy(m_EffectNodes[i]);
        }
        m_EffectNodes.Clear();
        m_EffectLoader.ReleaseAccessory();
    }

    public void ChangeEffectLayer(EGameLayer eEffectLayer)
    {
        BodyFigure.SetLayer(m_EffectNodes, eEffectLayer);
    }

    public void ChangeLight(bool bUseLightProb)
    {
        BodyFigure.SetLight(m_EffectNodes, bUseLightProb);
    }
}
