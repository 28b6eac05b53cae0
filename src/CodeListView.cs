/*
 * Keeps a scrolling list of code entries to at most ItemMaxCount item views by recycling them
 * instead of creating one per entry. RefreshData resets the scroll, takes views from the supplied
 * pool and binds them to the first entries. Each scroll callback then runs RefreshContent, which
 * moves groups of three views from one end of the grid to the other as the content passes a
 * threshold. Each move also shifts the content's anchored position by one cell, so the visible
 * entries stay still while the views are rebound. Recycling is paused while a drag is in progress
 * and runs once when the drag ends.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CodeListView : MonoBehaviour
{
    [SerializeField]
    private RectTransform m_VLGTrans;  

    [SerializeField]
    private GridLayoutGroup m_VerticalLayoutGroup;

    [SerializeField]
    private ScrollRect m_ScrollRect;
    [SerializeField]
    private Mask m_ScrollMask;

    /// <summary>
    /// Views not yet placed in the list; RefreshData replaces it with the caller's list, so views
    /// are removed from that list itself.
    /// </summary>
    private List<CodeItem> m_ItemPool = new List<CodeItem>();

    /// <summary>
    /// Views in the order they appear on screen; index 0 is the top cell and matches m_TopIndex in
    /// m_InfoList.
    /// </summary>
    private List<CodeItem> m_ItemList = new List<CodeItem>();

    /// <summary>
    /// Entry strings with a flag; a Value of 1 is passed to CodeItem.InitItem as true.
    /// </summary>
    private List<KeyValuePair<string, int>> m_InfoList = new List<KeyValuePair<string, int>>();

    /// <summary>
    /// m_TopIndex and m_BottomIndex are the m_InfoList indexes bound to the first and last views;
    /// they always move together, so their gap stays at the number of bound views.
    /// </summary>
    private int m_TopIndex;

    private int m_BottomIndex;

    /// <summary>
    /// Threshold in content units. Once the content scrolls more than one cell past this line, the
    /// top row is recycled. Once it comes back below it, the bottom row is recycled.
    /// </summary>
    private float m_TopLine = 30f;

    private int m_ItemMaxCount = 50;
    private bool m_InDrag = false;

    public int ItemMaxCount
    {
        get { return m_ItemMaxCount; }
    }

    public void RefreshData(List<KeyValuePair<string, int>> infoList, List<CodeItem> itemList)
    {
        // Stops inertia first so the reset position is not overwritten by leftover scroll
        // velocity.
        m_ScrollRect.StopMovement();
        Vector2 _contentVec = m_VLGTrans.anchoredPosition;
        _contentVec.y = 0;
        m_VLGTrans.anchoredPosition = _contentVec;

        m_ItemList.Clear();

        m_InfoList = infoList;
        m_ItemPool = itemList;

        m_TopIndex = 0;
        // Binds at most m_ItemMaxCount entries; an empty infoList gives -1 and binds nothing.
        m_BottomIndex = (m_ItemMaxCount <= infoList.Count ? m_ItemMaxCount : infoList.Count) - 1;

        for (int i = 0; i <= m_BottomIndex; i++)
        {
            CodeItem item = null;
            if (m_ItemPool.Count > 0)
            {
                item = m_ItemPool[0];
                m_ItemPool.RemoveAt(0);
            }
            m_ItemList.Add(item);
            item.transform.SetAsLastSibling();
            item.InitItem(m_InfoList[i].Key, m_InfoList[i].Value == 1);
        }
    }

    public void OnScrollContentValueChanged(Vector2 vec)
    {
        RefreshContent();
    }

    private void RefreshContent()
    {
        if (!m_InDrag && m_InfoList.Count > m_ItemMaxCount)
        {
            // Example: y 200, spacing 10, cell height 100 gives 200 - 10 - 100 = 90 > 30, so a row
            // moves and y drops to 90; the next check gives -20 and stops. The index test stops
            // recycling once the last entry is bound.
            while (m_VLGTrans.anchoredPosition.y - m_VerticalLayoutGroup.spacing.y - m_ItemList[0].GetPreferredHeight() > m_TopLine && m_BottomIndex < m_InfoList.Count - 1)
            {
                MoveTopItemBottom();
            }
            // Moves rows back up while the content sits above the threshold and earlier entries
            // exist.
            while (m_VLGTrans.anchoredPosition.y < m_TopLine && m_TopIndex > 0)
            {
                MoveBottomItemTop();
            }
        }
    }

    private void MoveTopItemBottom()
    {
        Vector2 _contentVec = m_VLGTrans.anchoredPosition;
        // Pulls the content up by one cell plus spacing to offset the three views moving to the
        // end. The three views count as one row.
        _contentVec.y -= m_ItemList[0].GetPreferredHeight() + m_VerticalLayoutGroup.spacing.y;
        m_VLGTrans.anchoredPosition = _contentVec;
        CodeItem _item = null;
        for (int i = 0; i < 3; i++)
        {
            // A moved item shows the code after the bottom one; past the end of the list it is
            // moved hidden instead, so an incomplete final row leaves blank cells.
            if (m_InfoList.Count - 1 > m_BottomIndex)
            {
                _item = m_ItemList[0];
                m_ItemList.RemoveAt(0);
                _item.transform.SetAsLastSibling();
                _item.InitItem(m_InfoList[m_BottomIndex + 1].Key, m_InfoList[m_BottomIndex + 1].Value == 1);
                _item.gameObject.SetActive(true);
                m_ItemList.Add(_item);
                // Both indexes advance even for hidden views, so m_BottomIndex may pass the last
                // entry; the loop in RefreshContent then stops on its index test.
                m_TopIndex++;
                m_BottomIndex++;
            }
            else
            {
                _item = m_ItemList[0];
                m_ItemList.RemoveAt(0);
                _item.transform.SetAsLastSibling();
                _item.gameObject.SetActive(false);
                m_ItemList.Add(_item);
                m_TopIndex++;
                m_BottomIndex++;
            }
        }
    }

    private void MoveBottomItemTop()
    {
        Vector2 _contentVec = m_VLGTrans.anchoredPosition;
        // Height is read from the current top view before the views are moved.
        _contentVec.y += m_ItemList[0].GetPreferredHeight() + m_VerticalLayoutGroup.spacing.y;
        m_VLGTrans.anchoredPosition = _contentVec;
        CodeItem _item = null;
        for (int i = 0; i < 3; i++)
        {
            // Views are only moved while entries remain above; at index 0 the remaining passes do
            // nothing.
            if (m_TopIndex > 0)
            {
                m_TopIndex--;
                m_BottomIndex--;
                _item = m_ItemList[m_ItemList.Count - 1];
                m_ItemList.RemoveAt(m_ItemList.Count - 1);
                _item.transform.SetAsFirstSibling();
                _item.InitItem(m_InfoList[m_TopIndex].Key, m_InfoList[m_TopIndex].Value == 1);
                m_ItemList.Insert(0, _item);
                // Reactivates views that MoveTopItemBottom hid past the end of the list.
                _item.gameObject.SetActive(true);
            }
        }
    }

    public void OnBeginDrag(UnityEngine.EventSystems.BaseEventData eventData)
    {
        // Set from a drag-begin event; while true, RefreshContent leaves the views in place.
        m_InDrag = true;
    }

    public void OnEndDrag(UnityEngine.EventSystems.BaseEventData eventData)
    {
        m_InDrag = false;
        // Catches up on the recycling that was skipped during the drag.
        RefreshContent();
    }
}
