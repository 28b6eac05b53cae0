using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// On-screen log panel: keeps the latest log lines it receives.
/// </summary>
public class DebugPanel : MonoBehaviour
{
    private const int MaxLines = 50;
    private readonly List<string> m_Lines = new List<string>();

    public void ReceiveLog(string log)
    {
        m_Lines.Add(log);
        if (m_Lines.Count > MaxLines)
            m_Lines.RemoveAt(0);
    }
}
