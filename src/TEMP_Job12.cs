// TEMP: stands in for the operate panel and system intro (issue 15) and the bag's item counts (issue 20)
// until they land on main; delete then.
using System.Collections.Generic;
using Protocols;
using StaticData;
using UnityEngine;

public class TEMP_OperatePanel
{
    public ulong m_RoleId;
    public void InitView(EOperateFromType type, object data, ulong roleId) { m_RoleId = roleId; }
}

public static class TEMP_CommonUIExtension
{
    private static readonly TEMP_OperatePanel s_OperatePanel = new TEMP_OperatePanel();
    extension(CommonUI ui)
    {
        public TEMP_OperatePanel OperatePanel { get { return s_OperatePanel; } }
    }

    public static int GetItemCount(this ItemBagLogic bag, int itemId) { return 0; }
}

public class SystemIntro : MonoBehaviour
{
    public void ShowView(string content) { gameObject.SetActive(true); }
    public void HideView() { gameObject.SetActive(false); }
}
