/*
 * Filters the static CostumeOrnament table for the exhibition hall. One instance, made on first
 * access, scans every ornament and keeps those that match all three of sex, level and group type.
 */
using System.Collections.Generic;
using Protocols;
using StaticData;

/// <summary>
/// Costume ornaments of the exhibition hall, by sex, level and group.
/// </summary>
public class ExhibitionData
{
    private static ExhibitionData s_Instance = null;
    public static ExhibitionData Instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = new ExhibitionData();
            }
            return s_Instance;
        }
    }

    public List<CostumeOrnament> GetCtmOrmtList(ESex sex, EExhibitionLevel level, EExhibitonGroupType type)
    {
        // A new list is built on each call, in table order, and it is empty when nothing matches.
        List<CostumeOrnament> list = new List<CostumeOrnament>();
        foreach (CostumeOrnament ornament in StaticDataVisitor.Instance.GetDataEnumerator<CostumeOrnament>())
        {
            if (ornament.Sex == sex && ornament.Level == level && ornament.GroupType == type)
            {
                list.Add(ornament);
            }
        }
        return list;
    }
}
