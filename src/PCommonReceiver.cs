using UnityEngine;

/// <summary>
/// The platform bridge's receiver of SDK answers, on the GameMain object beside GameMain (which takes
/// OnThirdLogin): a pay result goes to the month card window, where -1 or 0 is a failed payment.
/// </summary>
public class PCommonReceiver : MonoBehaviour
{
    void OnPayResult(string result)
    {
        MonthCardView monthCard = UIManager.uimanager.GetUIWnd(EWndID.UI_MonthCard) as MonthCardView;
        if (monthCard != null)
            monthCard.NotedRechageResult(int.Parse(result));
    }
}
