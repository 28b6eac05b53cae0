using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A skin part: skinned renderers bound to the skeleton; their material is the skin that clothes take.
/// </summary>
public class Body_Surface : BodyFigure
{
    private List<SkinnedMeshRenderer> m_SurfaceBodyNode = new List<SkinnedMeshRenderer>();

    public List<SkinnedMeshRenderer> SurfaceBodyNode { get { return m_SurfaceBodyNode; } }

    public Material SurfaceBodyMaterial
    {
        get { return m_SurfaceBodyNode.Count > 0 ? m_SurfaceBodyNode[0].material : null; }
    }

    public override void CreateFigure(EGameLayer eBodyLayer, bool bUseLightProb)
    {
        base.CreateFigure(eBodyLayer, bUseLightProb);
        m_SurfaceBodyNode = GetSkinNodes();
    }
}
