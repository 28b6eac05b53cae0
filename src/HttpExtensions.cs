using System;

public class HttpExtensions
{
    /// <summary>
    /// Seconds since 1970-01-01 UTC.
    /// </summary>
    public static long ConvertDateTimeInt(DateTime time)
    {
        return new DateTimeOffset(time.ToUniversalTime()).ToUnixTimeSeconds();
    }
}
