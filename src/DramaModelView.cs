using Protocols;
using UnityEngine;

/// <summary>
/// The model of a dialogue speaker (the player or a boss), made anew when the speaker changes,
/// playing the line's animation once the story window has loaded them.
/// </summary>
public class DramaModelView : MonoBehaviour
{
    public bool mAniLoaded;

    private GamePlayer m_Model;
    private int m_NpcId;

    public void ShowModels(int npcId, string aniName, ESex sex, PlayerAttrData attrData)
    {
        if (m_Model == null || m_NpcId != npcId)
        {
            RemoveModels();
            m_NpcId = npcId;
            m_Model = GamePlayer.CreatePlayer(attrData, false);
            m_Model.transform.SetParent(transform, false);
            StartCoroutine(m_Model.CreateBody(EGameLayer.Player_UIBody));
        }
        if (mAniLoaded && !string.IsNullOrEmpty(aniName))
        {
            string clip = aniName + (sex == ESex.Male ? "_boy" : "_girl");
            m_Model.RoleAni.AddAniClip(clip, clip);
            m_Model.RoleAni.ChangePlayerAnimation(clip);
        }
    }

    public void RemoveModels()
    {
        if (m_Model != null)
        {
            GamePlayer.DestoryPlayer(m_Model);
            m_Model = null;
        }
    }
}
