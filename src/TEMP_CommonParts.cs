// TEMP: stands in for BubbleTipsControl (issue 11), BuffTips (issue 14) and VipControl (issue 8) until main has them; delete then.
using UnityEngine;

public class BubbleTipsControl : MonoBehaviour
{
    public void Push(string tip, bool isForceShow = false)
    {
        CommonUI.CreateChild<UnityEngine.UI.Text>(transform, "Tip").text = tip;
    }
}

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
