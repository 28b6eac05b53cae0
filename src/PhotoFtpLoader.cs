using System;
using System.Collections;
using System.IO;

/// <summary>
/// Photos kept on the device: a photo of one size is the file dir/name_Size.jpg.
/// </summary>
public class PhotoFtpLoader
{
    private string m_FilePath;
    public PhotoInfo m_PhotoInfo = new PhotoInfo();

    private static string GetFilePath(string photoName, string dirPath, EPhotoSize size)
    {
        return dirPath + "/" + photoName + "_" + size + GlobalDefine.PHOTO_EXTENSION;
    }

    public static bool JudgeHasTextureLocal(string photoName, string dirPath, EPhotoSize size)
    {
        return File.Exists(GetFilePath(photoName, dirPath, size));
    }

    public static PhotoFtpLoader LoadPhoto(string photoName, string dirPath, EPhotoSize size)
    {
        PhotoFtpLoader loader = new PhotoFtpLoader();
        loader.m_FilePath = GetFilePath(photoName, dirPath, size);
        return loader;
    }

    public IEnumerator LoadTextureLocal()
    {
        m_PhotoInfo.Bytes = File.ReadAllBytes(m_FilePath);
        yield break;
    }

    public void RelaseLoader()
    {
        m_PhotoInfo.Bytes = null;
    }

    /// <summary>
    /// Deletes the photo's files of every size.
    /// </summary>
    public static void DeleteLocalTexture(string photoName, string dirPath)
    {
        foreach (EPhotoSize size in Enum.GetValues(typeof(EPhotoSize)))
        {
            File.Delete(GetFilePath(photoName, dirPath, size));
        }
    }

    /// <summary>
    /// Makes sure the folder exists; clear empties it first.
    /// </summary>
    public static void ReleasePhotoDir(string dirPath, bool clear)
    {
        if (clear && Directory.Exists(dirPath))
        {
            Directory.Delete(dirPath, true);
        }
        Directory.CreateDirectory(dirPath);
    }
}
