// TEMP: stands in for the bubble tips (issue 11) and the operate panel, personal board and wish view
// (issue 15) until they land on main; delete then.
using UnityEngine;

public class TEMP9_BubbleTips
{
    public string m_LastTip;
    public void Push(string tip, bool isForceShow = false) { m_LastTip = tip; }
}

public class TEMP9_AttachPanel
{
    public ulong m_RoleId;
    public void InitView(EOperateFromType type, object data, ulong roleId) { m_RoleId = roleId; }
    public void RegisterAttach(Transform parent) { }
    public void UnRegisterAttach(Transform parent) { }
}

public static class TEMP9_CommonUIExtension
{
    private static readonly TEMP9_BubbleTips s_BubbleTips = new TEMP9_BubbleTips();
    private static readonly TEMP9_AttachPanel s_Panel = new TEMP9_AttachPanel();
    extension(CommonUI ui)
    {
        public TEMP9_BubbleTips BubbleTips { get { return s_BubbleTips; } }
        public TEMP9_AttachPanel OperatePanel { get { return s_Panel; } }
        public TEMP9_AttachPanel PersonalBoard { get { return s_Panel; } }
        public TEMP9_AttachPanel WishView { get { return s_Panel; } }
    }
}
