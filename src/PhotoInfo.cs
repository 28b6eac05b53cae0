using System;
using System.Security.Cryptography;

/// <summary>
/// A photo's bytes; its name on the picture server is made from its content.
/// </summary>
public class PhotoInfo
{
    public byte[] Bytes;

    public static string CreatePhotoName(byte[] bytes, ulong roleId, EPhotoType type)
    {
        return roleId + "_" + type + "_" + Convert.ToHexString(MD5.HashData(bytes)).ToLowerInvariant();
    }
}
