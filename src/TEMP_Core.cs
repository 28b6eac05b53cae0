// TEMP: stands in for the login issue's WorldScene (issue 5) and the bubble tips (issue 11) until they land on main.
using UnityEngine;

public class WorldScene : MonoBehaviour
{
    public void ResetCamera(EWndID id, bool b) { }
}

public class TEMP_BubbleTips
{
    public string m_LastTip;
    public void Push(string tip, bool isForceShow = false) { m_LastTip = tip; }
}

public static class TEMP_CommonUIExtension
{
    private static readonly TEMP_BubbleTips s_BubbleTips = new TEMP_BubbleTips();
    extension(CommonUI ui)
    {
        public TEMP_BubbleTips BubbleTips { get { return s_BubbleTips; } }
    }
}
