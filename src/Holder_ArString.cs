/*
 * ScriptableObject that wraps one string array so it can exist as a Unity object.
 */
using UnityEngine;

public class Holder_ArString : ScriptableObject
{
    public string[] m_szStringContent;
}
