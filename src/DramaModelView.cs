using Protocols;
using UnityEngine;

/// <summary>
/// The model of a dialogue speaker (the player or a boss).
/// </summary>
public class DramaModelView : MonoBehaviour
{
    /// <summary>
    /// Set once the story window has loaded the dialogue animations.
    /// </summary>
    public bool mAniLoaded;

    public void ShowModels(int npcId, string aniName, ESex sex, PlayerAttrData attrData)
    {
    }

    public void RemoveModels()
    {
    }
}
