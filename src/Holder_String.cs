/*
 * ScriptableObject that wraps a single string, empty by default, as a Unity object.
 */
using UnityEngine;

//用于传一个字符串进去的工具类
public class Holder_String : ScriptableObject
{
    public string m_strStringContent = string.Empty;
}
