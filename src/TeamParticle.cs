/*
 * Gives three particle systems, assigned in the inspector, one shared start colour.
 */
using UnityEngine;

public class TeamParticle : MonoBehaviour
{
    [SerializeField]
    private ParticleSystem m_ParticleSystem0;

    [SerializeField]
    private ParticleSystem m_ParticleSystem1;

    [SerializeField]
    private ParticleSystem m_ParticleSystem2;

    /// <summary>
    /// All three references must be assigned, and each receives the same Color32 value.
    /// </summary>
    public void SetStartColor(Color32 color)
    {
        m_ParticleSystem0.startColor = color;
        m_ParticleSystem1.startColor = color;
        m_ParticleSystem2.startColor = color;
    }
}
