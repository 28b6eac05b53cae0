/*
 * Fills the draw-record panel from one PlayerMyIndianaRecordRsp, with one row per record and one
 * board item per announcement, then shows the panel. Rows are pooled in two lists and reused on
 * every call; they are never destroyed.
 */
using System.Collections.Generic;
using Protocols;
using UnityEngine;

/// <summary>
/// The player's draw records: a row per past turn joined, and the winner announcements.
/// </summary>
public class RewardMessageView : MonoBehaviour
{
    [SerializeField] private GameObject m_CodeMessagePreb;
    [SerializeField] private Transform m_CodeMessageLayout;
    [SerializeField] private GameObject m_BoardItemPreb;
    [SerializeField] private Transform m_BoardLayout;

    private List<MyCodeMessage> m_CodeMessages = new List<MyCodeMessage>();
    private List<IndianaBoardItem> m_BoardItems = new List<IndianaBoardItem>();

    public void ShowView(PlayerMyIndianaRecordRsp rsp)
    {
        // ShowRows runs before the loop so the list holds at least Count rows. With 5 pooled rows
        // and 3 records, rows 0 to 2 show, rows 3 and 4 hide, and no new row is made.
        ShowRows(m_CodeMessages, m_CodeMessagePreb, m_CodeMessageLayout, rsp.records.Count);
        for (int i = 0; i < rsp.records.Count; i++)
        {
            m_CodeMessages[i].InitData(rsp.records[i]);
        }
        ShowRows(m_BoardItems, m_BoardItemPreb, m_BoardLayout, rsp.announcements.Count);
        for (int i = 0; i < rsp.announcements.Count; i++)
        {
            m_BoardItems[i].InitMsg(rsp.announcements[i]);
        }
        // The panel is shown only after every row holds its new data.
        gameObject.SetActive(true);
    }

    // Shows the first count rows, made from the prefab as needed, and hides the rest.
    private static void ShowRows<T>(List<T> rows, GameObject preb, Transform layout, int count) where T : Component
    {
        while (rows.Count < count)
        {
            GameObject go = Instantiate(preb) as GameObject;
            go.transform.SetParent(layout);
            GlobalFunc.InitialTransform(go.transform);
            // GetComponent returns null when the prefab lacks T, so the prefab must carry that
            // component.
            rows.Add(go.GetComponent<T>());
        }
        for (int i = 0; i < rows.Count; i++)
        {
            rows[i].gameObject.SetActive(i < count);
        }
    }
}
