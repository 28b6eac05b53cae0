using System;
using System.IO;
using StaticData;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Static helpers: logging, static-data loading and lookup, transform reset, item-part tests.
/// </summary>
public class GlobalFunc
{
    private static Material s_GreyMaterial = null;

    public static void Log(string log)
    {
        Debug.Log(log);
    }

    public static void LogError(string log)
    {
        Debug.LogError(log);
    }

    /// <summary>
    /// Reads a file of the static-data folder (AppDir, else BakDir): a sequence of tables, each the
    /// row type's name (a length-prefixed string) then a Base128 length-prefixed protobuf list
    /// (field 1) of rows. Tables of the given types go to StaticDataVisitor; others are skipped.
    /// </summary>
    public static void LoadStaticBytes(string fileName, params Type[] types)
    {
        string strPath = GlobalDefine.AppDir + GlobalDefine.s_StaDataMidDir + "/" + fileName;
        if (!File.Exists(strPath))
        {
            strPath = GlobalDefine.BakDir + GlobalDefine.s_StaDataMidDir + "/" + fileName;
        }
        if (!File.Exists(strPath))
        {
            LogError("File not exist: " + strPath);
            return;
        }

        using (FileStream stream = File.OpenRead(strPath))
        {
            Module.Serialize.ProtoDataLoader.ReadTables(stream, name => Array.Find(types, t => t.Name == name),
                (name, type, rows) => StaticDataVisitor.Instance.SetTable(type, rows));
        }
    }

    public static T GetStaticDataById<T>(int id) where T : class
    {
        return StaticDataVisitor.Instance.GetDataById<T>(id);
    }

    public static void InitialRectTransform(RectTransform rectTrans)
    {
        InitialTransform(rectTrans);
    }

    /// <summary>
    /// The window of the scene the player is in; the world is the only scene with one in the program.
    /// </summary>
    public static EWndID GetCurSceneWndID()
    {
        return EWndID.UI_World;
    }

    public static void InitialTransform(Transform trans)
    {
        trans.localPosition = Vector3.zero;
        trans.localRotation = Quaternion.identity;
        trans.localScale = Vector3.one;
    }

    public static bool IsClothPart(EItemType type)
    {
        return type >= EItemType.Cloth_Hair && type <= EItemType.Cloth_Scarf;
    }

    public static bool IsSurfacePart(EItemType type)
    {
        return type >= EItemType.Surface_Hand && type <= EItemType.Surface_Sock;
    }

    public static bool IsAccessoryPart(EItemType type)
    {
        return type >= EItemType.Accessory_Hat && type <= EItemType.Accessory_Leg;
    }

    public static bool IsJewelryPart(EItemType type)
    {
        return type >= EItemType.Jewelry_Neck && type <= EItemType.Jewelry_Halos;
    }

    /// <summary>
    /// Display width in characters: an ASCII character counts 1, any other 2.
    /// </summary>
    public static int GetTextCharCount(string text)
    {
        int count = 0;
        foreach (char c in text)
        {
            count += c < 128 ? 1 : 2;
        }
        return count;
    }

    /// <summary>
    /// The GameObject path from the root, as GameObject.Find takes it.
    /// </summary>
    public static string GetPathFromRoot(Transform trans)
    {
        string path = trans.name;
        while (trans.parent != null)
        {
            trans = trans.parent;
            path = trans.name + "/" + path;
        }
        return path;
    }

    /// <summary>
    /// An item's duration in seconds as text in its largest whole unit; 0 or less is permanent.
    /// </summary>
    public static string GetItemDurationStr(int duration)
    {
        if (duration <= 0)
        {
            return SystemTips.GetTipsContent("All_Forever");
        }
        if (duration >= 86400)
        {
            return duration / 86400 + SystemTips.GetTipsContent("All_Day");
        }
        if (duration >= 3600)
        {
            return duration / 3600 + SystemTips.GetTipsContent("All_Hour");
        }
        return duration / 60 + SystemTips.GetTipsContent("All_Minute");
    }

    public static void SetImgMaterial(Image img, bool grey)
    {
        if (grey && s_GreyMaterial == null)
        {
            s_GreyMaterial = new Material(Shader.Find("UI/Grey"));
        }
        img.material = grey ? s_GreyMaterial : null;
    }
}
