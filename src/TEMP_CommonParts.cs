// TEMP: stands in for BuffTips (issue 14), VipControl (issue 8) and their CommonUI members until main has them; delete then.
using UnityEngine;

public class BuffTips : MonoBehaviour
{
    public void AttachTo(Transform parentTran, bool top = false)
    {
    }

    public void Free()
    {
    }
}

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
        public BuffTips BuffTips
        {
            get { return ui.GetComponentInChildren<BuffTips>(true) ?? CommonUI.CreateChild<BuffTips>(ui.transform, "BuffTips"); }
        }

        public VipControl VipControl
        {
            get { return ui.GetComponentInChildren<VipControl>(true) ?? CommonUI.CreateChild<VipControl>(ui.transform, "VipControl"); }
        }
    }
}
