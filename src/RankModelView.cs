using System;
using UnityEngine;

/// <summary>
/// Shows the model of the attribute data given, until RemoveModels; no data shows none.
/// </summary>
public class RankModelView : MonoBehaviour
{
    public void ShowModels(PlayerAttrData attrData, Action onShown)
    {
        gameObject.SetActive(attrData != null);
        if (onShown != null)
        {
            onShown();
        }
    }

    public void RemoveModels()
    {
        gameObject.SetActive(false);
    }
}
