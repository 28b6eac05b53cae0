using System.Collections.Generic;
using StaticData;

public class MusicData
{
    /// <summary>
    /// The ids of the MusicStaticData rows in random order.
    /// </summary>
    public static List<int> s_MusicRandomList = new List<int>();

    public static void GenerateMusicRankdomList()
    {
        s_MusicRandomList.Clear();
        foreach (MusicStaticData music in StaticDataVisitor.Instance.GetDataEnumerator<MusicStaticData>())
        {
            s_MusicRandomList.Insert(UnityEngine.Random.Range(0, s_MusicRandomList.Count + 1), music.Id);
        }
    }
}
