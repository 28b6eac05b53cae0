using System.Text;
using UnityEngine;

/// <summary>
/// Paths of the app folder (AppDir, with BakDir as the fallback root), text encoding and the
/// player's current location. Each s_...MidDir starts with '/' and is joined to a root.
/// </summary>
public class GlobalDefine
{
    public static string AppDir
    {
        get { return Application.persistentDataPath; }
    }

    public static string BakDir
    {
        get { return Application.streamingAssetsPath; }
    }

    public static string s_LogDir
    {
        get { return AppDir + "/Log"; }
    }

    public static readonly Encoding DefaultEncoding = Encoding.UTF8;

    public const string PHOTO_EXTENSION = ".jpg";

    public const string s_StaDataMidDir = "/StaticData";
    public const string s_AniMidDir = "/Animation";
    public const string s_DressMidDir = "/Dress";
    public const string s_DecorateMidDir = "/Decorate";
    public const string s_PhotoFaceMidDir = "/Photo/Face";
    public const string s_PhotoStrangeFaceMidDir = "/Photo/StrangeFace";
    public const string s_PhotoProfileDir = "/Photo/Profile";
    public const string s_StrangePhotoWallDir = "/Photo/StrangeWall";
    public const string s_PersonalPhotoWallDir = "/Photo/PersonalWall";

    public static EPlayerLocation s_CurPlayerLocation = EPlayerLocation.None;
}
