/*
 * Shows one of the player's treasure records: a header with the record's date and turn, the prize
 * icon and name parsed from a comma-separated item string, and the record's codes in a list.
 * InitData drives all of it. ShowItems recycles views through m_CodeElems (in use) and m_ItemsPool
 * (hidden), puts records whose value is 1 first and hands records and views to m_CodeListView.
 * Scrolling stays off until OnClickMore enables it.
 */
using Protocols;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MyCodeMessage : MonoBehaviour
{
    [SerializeField]
    private Text m_DateTxt;

    [SerializeField]
    private CommonItemBrief m_ItemIcon;
    [SerializeField]
    private Text m_ItemName;

    [SerializeField]
    private Transform m_ItemLayout;//code根节点
    [SerializeField]
    private GameObject m_CodeItem;

    [SerializeField]
    private GameObject m_MoreObj;

    [SerializeField]
    private GameObject m_ScrollRect;

    [SerializeField]
    private CodeListView m_CodeListView;

    /// <summary>
    /// Set by InitItemInfo and read by InitData for the name lookup; TryParse writes 0 to it when
    /// field 0 fails to parse.
    /// </summary>
    private int itemId;
    /// <summary>
    /// m_CodeElems holds views in use; m_ItemsPool holds hidden views ready for reuse.
    /// </summary>
    List<CodeItem> m_CodeElems = new List<CodeItem>();
    List<CodeItem> m_ItemsPool = new List<CodeItem>();

    public void InitData(MyIndianaRecordItem item)
    {
        m_DateTxt.text = SystemTips.GetTipsContent(ETipsCode.LuckTreasure_RecordMsg, item.dtPhase.ToString("yyyy/MM/dd"), item.turn.ToString());
        InitItemInfo(item.item);
        var itemData = GlobalFunc.GetStaticDataById<StaticData.ItemStaticData>(itemId);
        if (itemData != null)
        {
            m_ItemName.text = itemData.Name;
        }
        ShowItems(item.records);
        // More than 12 records shows the More button; scrolling is off in both cases until
        // OnClickMore.
        if (item.records.Count > 12)
        {
            m_MoreObj.SetActive(true);
            m_ScrollRect.GetComponent<ScrollRect>().enabled = false;
        }
        else
        {
            m_ScrollRect.GetComponent<ScrollRect>().enabled = false;
            m_MoreObj.SetActive(false);
        }
    }

    public void OnClickMore()
    {
        m_ScrollRect.GetComponent<ScrollRect>().enabled = true;
        m_MoreObj.SetActive(false);
    }

    private void ShowItems(List<KeyValuePair<string, int>> records)
    {
        HideCodeItems();
        if (records != null)
        {
            List<KeyValuePair<string, int>> sortedRecords = new List<KeyValuePair<string, int>>();
            for (int i = 0; i < records.Count; i++)
            {
                // Records with value 1 go to the front, so they end up in reverse order among
                // themselves: [a:0, b:1, c:0, d:1] becomes [d, b, a, c].
                if (records[i].Value == 1)
                {
                    sortedRecords.Insert(0, records[i]);
                }
                else
                {
                    sortedRecords.Add(records[i]);
                }
            }
            List<CodeItem> shownItems = new List<CodeItem>();
            // Views are made for at most ItemMaxCount records, while all sorted records are passed
            // to the list view.
            for (int i = 0; i < records.Count && i < m_CodeListView.ItemMaxCount; i++)
            {
                CodeItem item = CreateElems();
                m_CodeElems.Add(item);
                shownItems.Add(item);
            }

            m_CodeListView.RefreshData(sortedRecords, shownItems);
        }
    }

    private CodeItem CreateElems()
    {
        CodeItem codeItem = null;
        // Reuses the oldest pooled view if there is one, else creates one under m_ItemLayout.
        if (m_ItemsPool.Count > 0)
        {
            codeItem = m_ItemsPool[0];
            m_ItemsPool.RemoveAt(0);
            codeItem.gameObject.SetActive(true);
        }
        else
        {
            var g = Instantiate(m_CodeItem);
            codeItem = g.GetComponent<CodeItem>();
            var trans = g.gameObject.transform;
            trans.SetParent(m_ItemLayout);
            GlobalFunc.InitialTransform(trans);
        }

        return codeItem;
    }

    private void CheckCreateRewardItems(List<KeyValuePair<string, int>> records)
    {
        if (m_CodeElems.Count > records.Count)
        {
            for (int i = records.Count; i < m_CodeElems.Count; i++)
            {
                m_CodeElems[i].gameObject.SetActive(false);
            }
        }
        else
        {
            int count = m_CodeElems.Count;
            for (int i = 0; i < records.Count; i++)
            {
                if (i < count)
                {
                    m_CodeElems[i].gameObject.SetActive(true);
                }
                else
                {
                    // 新增Item
                    var g = Instantiate(m_CodeItem);
                    var trans = g.gameObject.transform;
                    trans.SetParent(m_ItemLayout);
                    GlobalFunc.InitialTransform(trans);
                    m_CodeElems.Add(g.GetComponent<CodeItem>());
                }
            }
        }
        int j = 0;
        for (int i = 0; i < records.Count; i++)
        {
            var item = m_CodeElems[j++];
            item.InitItem(records[i].Key, records[i].Value == 1);
        }
    }

    private void InitItemInfo(string itemInfo)
    {
        // Expects at least three comma-separated fields with the id first; the icon is set and
        // made visible only if all three parse as integers.
        string[] itemArr = itemInfo.Split(',');
        
        if(int.TryParse(itemArr[0], out itemId))
        {
            var time = 0;
            if(int.TryParse(itemArr[2], out time))
            {
                var count = 0;
                if(int.TryParse(itemArr[1], out count))
                {
                    // Field 1 goes to Count and field 2 to LeftTime.
                    m_ItemIcon.InitItem(new CommonItemInfo()
                    {
                        ItemId = itemId,
                        Count = count,
                        LeftTime = time
                    }, true, false);
                    m_ItemIcon.SetViewVisible(true);
                }
            }
        }
    }

    /// <summary>
    /// Hides every active view, returns it to the pool and empties m_CodeElems. Destroyed entries,
    /// which compare equal to null in Unity, are dropped.
    /// </summary>
    private void HideCodeItems()
    {
        while (m_CodeElems.Count > 0)
        {
            var codeItem = m_CodeElems[0];
            m_CodeElems.RemoveAt(0);
            if (codeItem != null)
            {
                codeItem.gameObject.SetActive(false);
                m_ItemsPool.Add(codeItem);
            }
        }
    }
}
