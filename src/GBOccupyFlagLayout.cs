using UnityEngine;

/// <summary>
/// A flag for each stage the guild occupies.
/// </summary>
public class GBOccupyFlagLayout : MonoBehaviour
{
    [SerializeField]
    private GameObject[] m_Flags;

    public void Refresh(int count)
    {
        for (int i = 0; i < m_Flags.Length; i++)
        {
            m_Flags[i].SetActive(i < count);
        }
    }
}
