// TEMP: stands in for VipControl (issue 8) and its CommonUI member until main has them; delete then.
using UnityEngine;

public class VipControl : MonoBehaviour
{
    public void ShowUI(Transform parentTran = null, object uiData = null, bool top = false)
    {
    }
}

public static class TEMP_CommonUIParts
{
    extension(CommonUI ui)
    {
        public VipControl VipControl
        {
            get { return ui.GetComponentInChildren<VipControl>(true) ?? CommonUI.CreateChild<VipControl>(ui.transform, "VipControl"); }
        }
    }
}
