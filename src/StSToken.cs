using System;

/// <summary>
/// The picture server's access token; errorCode 0 when the last fetch succeeded.
/// </summary>
public class StSToken
{
    public static bool s_IsLoading = false;

    public int errorCode = 0;
    public string token = string.Empty;
    public DateTime ExpriationTime = DateTime.MinValue;
}
