/*
 * An accessory body part that can carry one idle clip. The part counts as ready only once both the
 * base figure and that clip have loaded. Changing the idle clip releases the old loader before
 * loading a new one. Releasing the figure drops the clip first. Bone lookups pass straight through
 * to the body loader.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An accessory or jewelry part placed at a bone, with an optional looping idle clip (loaded with
/// the part, so the part is ready only when its clip is).
/// </summary>
public class Body_Accessory : BodyFigure
{
    private AnimationLoader m_IdleAniLoader = null;
    private string m_strIdleAni = null;
    private string m_strSpecialAni = null;

    public List<GameObject> AccessoryBodyNodes { get { return m_BodyNodes; } }

    public override bool BodyReady
    {
        // With no idle loader, readiness depends on the base figure alone.
        get { return base.BodyReady && (m_IdleAniLoader == null || m_IdleAniLoader.AssetReady); }
    }

    public void ChangeIdleAni(string strIdleAni)
    {
        // The old loader is released before it is replaced, so at most one idle clip is held at a
        // time.
        if (m_IdleAniLoader != null)
        {
            m_IdleAniLoader.ReleaseAnimation();
            m_IdleAniLoader = null;
        }
        m_strIdleAni = strIdleAni;
        // A null or empty name leaves no loader, which is how ReleaseFigure drops the clip.
        if (!string.IsNullOrEmpty(m_strIdleAni))
        {
            m_IdleAniLoader = AnimationLoader.LoadAnimation(m_strIdleAni);
        }
    }

    public void ChangeSpecialAni(string strSpecialAni)
    {
        m_strSpecialAni = strSpecialAni;
    }

    public List<AnimationClip> GetIdleClips()
    {
        List<AnimationClip> idleClips = new List<AnimationClip>();
        // Gives an empty list when there is no loader or its clip is not loaded yet.
        AnimationClip idleClip = m_IdleAniLoader != null ? m_IdleAniLoader.GetAnimation() : null;
        if (idleClip != null)
        {
            idleClips.Add(idleClip);
        }
        return idleClips;
    }

    public string GetAssignBoneName(GameObject node)
    {
        return m_BodyLoader.GetAssignBoneName(node);
    }

    public Vector3 GetAssignBonePosition(GameObject node)
    {
        return m_BodyLoader.GetAssignBonePosition(node);
    }

    public Vector3 GetAssignBoneRotation(GameObject node)
    {
        return m_BodyLoader.GetAssignBoneRotation(node);
    }

    public override void ReleaseFigure()
    {
        // The idle clip is released before the base releases the figure.
        ChangeIdleAni(null);
        base.ReleaseFigure();
    }
}
