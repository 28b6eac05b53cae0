using UnityEngine;

/// <summary>
/// The boss's random music; its stars show the boss's difficulty.
/// </summary>
public class GBossRandomMusic : MonoBehaviour
{
    [SerializeField]
    private GameObject[] m_DifficultyStars;

    public void SetMusicDifficulty(int star)
    {
        for (int i = 0; i < m_DifficultyStars.Length; i++)
        {
            m_DifficultyStars[i].SetActive(i < star);
        }
    }
}
