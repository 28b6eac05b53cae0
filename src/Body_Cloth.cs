using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A cloth part: skinned renderers bound to the skeleton, whose bare skin takes the skin parts'
/// material (hands for the upper body, legs for the lower) until reverted.
/// </summary>
public class Body_Cloth : BodyFigure
{
    private List<SkinnedMeshRenderer> m_ClothBodyNodes = new List<SkinnedMeshRenderer>();
    private List<Material> m_OwnMaterials = new List<Material>();

    public List<SkinnedMeshRenderer> ClothBodyNodes { get { return m_ClothBodyNodes; } }

    public override void CreateFigure(EGameLayer eBodyLayer, bool bUseLightProb)
    {
        base.CreateFigure(eBodyLayer, bUseLightProb);
        m_ClothBodyNodes = GetSkinNodes();
        for (int i = 0; i < m_ClothBodyNodes.Count; ++i)
        {
            m_OwnMaterials.Add(m_ClothBodyNodes[i].material);
        }
    }

    public void ChangeBodySurface(Material surfaceMaterial)
    {
        SetMaterials(surfaceMaterial);
    }

    public void ChangeLegSurface(Material surfaceMaterial)
    {
        SetMaterials(surfaceMaterial);
    }

    public void RevertBodySurface()
    {
        SetMaterials(null);
    }

    public void RevertLegSurface()
    {
        SetMaterials(null);
    }

    private void SetMaterials(Material surfaceMaterial)
    {
        for (int i = 0; i < m_ClothBodyNodes.Count; ++i)
        {
            m_ClothBodyNodes[i].material = surfaceMaterial != null ? surfaceMaterial : m_OwnMaterials[i];
        }
    }
}
