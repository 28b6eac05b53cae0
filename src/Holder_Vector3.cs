/*
 * ScriptableObject that wraps a single Vector3, zero by default, as a Unity object.
 */
using UnityEngine;

//传一个3d向量的工具
public class Holder_Vector3 : ScriptableObject
{
    public Vector3 m_VectorContent = Vector3.zero;
}
