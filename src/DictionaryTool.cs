/*
 * Reads typed values from a string-keyed attribute dictionary through one generic helper. A
 * missing key or a null value gives the type's default: 0, false, a null string,
 * DateTime.MinValue, or the enum value 0.
 */
using System;
using System.Collections.Generic;
using Protocols;

/// <summary>
/// Typed reads from an attribute dictionary; a missing or null value gives the type's default.
/// </summary>
public class DictionaryTool
{
    private static T TryGet<T>(Dictionary<string, object> dict, string key, Func<object, T> convert)
    {
        object value;
        // Both a missing key and a null value give the default, and an error thrown by the Convert
        // call reaches the caller.
        if (dict.TryGetValue(key, out value) && value != null)
        {
            return convert(value);
        }
        return default(T);
    }

    public static int TryGetInt(Dictionary<string, object> dict, string key)
    {
        return TryGet(dict, key, Convert.ToInt32);
    }

    public static uint TryGetUInt32(Dictionary<string, object> dict, string key)
    {
        return TryGet(dict, key, Convert.ToUInt32);
    }

    public static long TryGetLong(Dictionary<string, object> dict, string key)
    {
        return TryGet(dict, key, Convert.ToInt64);
    }

    public static ulong TryGetULong(Dictionary<string, object> dict, string key)
    {
        return TryGet(dict, key, Convert.ToUInt64);
    }

    public static string TryGetString(Dictionary<string, object> dict, string key)
    {
        // Convert.ToString gives a non-null value's text form, so a stored number 5 comes back as
        // "5".
        return TryGet(dict, key, Convert.ToString);
    }

    public static bool TryGetBool(Dictionary<string, object> dict, string key)
    {
        return TryGet(dict, key, Convert.ToBoolean);
    }

    public static DateTime TryGetDate(Dictionary<string, object> dict, string key)
    {
        return TryGet(dict, key, Convert.ToDateTime);
    }

    public static ESex TryGetSex(Dictionary<string, object> dict, string key)
    {
        // The int is cast without checking that it is a defined member, so a stored 7 gives
        // (ESex)7.
        return TryGet(dict, key, v => (ESex)Convert.ToInt32(v));
    }

    public static EConstellation TryGetConstellation(Dictionary<string, object> dict, string key)
    {
        return TryGet(dict, key, v => (EConstellation)Convert.ToInt32(v));
    }

    public static EBloodType TryGetBloodType(Dictionary<string, object> dict, string key)
    {
        return TryGet(dict, key, v => (EBloodType)Convert.ToInt32(v));
    }
}
