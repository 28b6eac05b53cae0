using System.Collections.Generic;
using Protocols;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The winners of an auction lot, one name and bid a line.
/// </summary>
public class AuctionWinnerGroup : MonoBehaviour
{
    [SerializeField]
    private Text m_Text;

    private List<AuctionPlayerInfo> m_Winners = new List<AuctionPlayerInfo>();

    public int WinnerInforCount
    {
        get { return m_Winners.Count; }
    }

    // Winners who bought at the top price.
    public int OneTimePriceNum
    {
        get { return m_Winners.FindAll(w => w.isMaxPrice).Count; }
    }

    public void Refresh(List<AuctionPlayerInfo> winners, bool isDark)
    {
        m_Winners = winners;
        m_Text.text = string.Join("\n", winners.ConvertAll(w => w.name + " " + w.price));
    }
}
