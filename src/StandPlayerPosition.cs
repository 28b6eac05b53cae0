/*
 * Serializable plain class holding a transform array, editable inline wherever it is a field.
 */
using UnityEngine;

[System.Serializable]
public class StandPlayerPosition
{
    public Transform[] m_PlayerPosition;
}
