// TEMP until issue 11's BubbleTipsControl lands on main.
using System.Collections.Generic;
using UnityEngine;

public class BubbleTipsControl : MonoBehaviour
{
    public List<string> m_Tips = new List<string>();
    public void Push(string tip, bool isForceShow = false) { m_Tips.Add(tip); }
}
