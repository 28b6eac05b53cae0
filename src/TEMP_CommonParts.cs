// TEMP: stands in for BuffTips (issue 14) and its CommonUI member until main has them; delete then.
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

public static class TEMP_CommonUIParts
{
    extension(CommonUI ui)
    {
        public BuffTips BuffTips
        {
            get { return ui.GetComponentInChildren<BuffTips>(true) ?? CommonUI.CreateChild<BuffTips>(ui.transform, "BuffTips"); }
        }
    }
}
