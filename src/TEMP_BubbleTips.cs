// TEMP: stands in for issue 11's BubbleTipsControl and CommonUI.BubbleTips until main has them; delete then.
using System.Collections.Generic;
using UnityEngine;

public class BubbleTipsControl : MonoBehaviour
{
    private readonly List<string> m_TipsStrList = new List<string>();

    public void Push(string tip, bool isForceShow = false)
    {
        m_TipsStrList.Add(tip);
    }
}

public static class TEMP_CommonUIBubbleTips
{
    extension(CommonUI ui)
    {
        public BubbleTipsControl BubbleTips
        {
            get { return ui.GetComponentInChildren<BubbleTipsControl>(true) ?? CommonUI.CreateChild<BubbleTipsControl>(ui.transform, "BubbleTips"); }
        }
    }
}
