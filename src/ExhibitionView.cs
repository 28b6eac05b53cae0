/*
 * Pages through the costume ornaments that ExhibitionData returns for a sex, level and group type,
 * nine per page. ShowView loads the list and opens page 1. The previous and next buttons, or the
 * swipe actions of a PageScrollRect on the same object, move between pages. Each page refresh
 * hides all pooled ExhibitionItem objects, then reinitialises one per ornament on the page,
 * growing the pool with new instances only when a page needs more slots than exist. Items are
 * reused by slot position and never destroyed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ExhibitionView : MonoBehaviour
{
    private EExhibitionLevel m_EExhibitionLevel;

    [SerializeField]
    private Transform m_ItemParent;
    [SerializeField]
    private GameObject m_ItemPreb;

    [SerializeField]
    private Button m_PrePageButton;
    [SerializeField]
    private Button m_NextPageButton;
    [SerializeField]
    private Text m_PageText;
    [SerializeField]
    private ExhibitionHallControl m_Control;

    /// <summary>
    /// m_CurPage is 1-based and stays within 1..m_TotolPage.
    /// </summary>
    private int m_CurPage = 1;
    private int m_TotolPage = 1;
    private int ItemCountPerPage = 9;

    //Data
    private List<StaticData.CostumeOrnament> m_CtmOrmList = new List<StaticData.CostumeOrnament>();
    private List<ExhibitionItem> m_ItemList = new List<ExhibitionItem>();

    /// <summary>
    /// This only edits the list. Shown items and the page count stay as they are until the next
    /// ShowView or RefreshPage.
    /// </summary>
    public void Remove(StaticData.CostumeOrnament ornament)
    {
        if (m_CtmOrmList.Contains(ornament))
            m_CtmOrmList.Remove(ornament);
    }

    public void UpdateGoodsHightLightState(int id)
    {
        for (int i = 0; i < m_ItemList.Count; i++)
        {
            m_ItemList[i].ChangeHightLightState(id);
        }
    }

    public void OnClickPrePageBtn()
    {
        if (m_CurPage > 1)
        {
            m_CurPage--;
            RefreshPage();
        }
    }

    public void OnClickNextPageBtn()
    {
        if (m_CurPage < m_TotolPage)
        {
            m_CurPage++;
            RefreshPage();
        }
    }

    public void ShowView(Protocols.ESex sex, EExhibitionLevel level, EExhibitonGroupType type)
    {
        m_EExhibitionLevel = level;
        m_CtmOrmList = ExhibitionData.Instance.GetCtmOrmtList(sex, level, type);
        m_CurPage = 1;
        // An empty list still counts as one page. For example, 20 ornaments give ceil(20/9) = 3
        // pages.
        m_TotolPage = m_CtmOrmList.Count == 0 ? 1 : Mathf.CeilToInt(1f * m_CtmOrmList.Count / ItemCountPerPage);

        RefreshPage();
        gameObject.SetActive(true);
    }

    public void HideView()
    {
        HideAllItems();
        gameObject.SetActive(false);
    }

    private void RefreshPage()
    {
        HideAllItems();

        RefreshPageBtn();
        // -1 is passed to every pooled item before any of them are reinitialised for the new page.
        UpdateGoodsHightLightState(-1);

        // This is the number of items on the current page: the remainder on the last page,
        // otherwise 9. For example, with 20 items on page 3, 20 - 18 = 2.
        int count = (m_CtmOrmList.Count - (m_CurPage - 1) * ItemCountPerPage) < ItemCountPerPage ? (m_CtmOrmList.Count - (m_CurPage - 1) * ItemCountPerPage) : ItemCountPerPage;

        int startIndex = (m_CurPage - 1) * ItemCountPerPage;
        for (int i = startIndex; i < startIndex + count; i++)
        {
            ExhibitionItem item;

            // Slot i - startIndex reuses the pooled item at that position. Only slots past the
            // pool's end create a new item.
            if (i - startIndex < m_ItemList.Count)
            {
                item = m_ItemList[i - startIndex];
            }
            else
            {
                GameObject itemgo = GameObject.Instantiate(m_ItemPreb);
                itemgo.name = "Item" + i;
                itemgo.transform.SetParent(m_ItemParent);
                itemgo.transform.localScale = Vector3.one;
                itemgo.transform.localPosition = Vector3.zero;

                item = itemgo.GetComponent<ExhibitionItem>();
                // New items receive the hall control and this view once, when they are created.
                item.SetParentAndControl(m_Control, this);
                m_ItemList.Add(item);
            }
            // The slot index, not the list index, is passed to Init.
            item.Init(m_CtmOrmList[i], i - startIndex, m_EExhibitionLevel);
            item.SetViewVisible(true);
        }
    }

    private void RefreshPageBtn()
    {
        m_NextPageButton.interactable = m_CurPage < m_TotolPage ? true : false;
        m_PrePageButton.interactable = m_CurPage > 1 ? true : false;
        m_PageText.text = m_CurPage.ToString() + "/" + m_TotolPage.ToString();
    }

    private void HideAllItems()
    {
        for (int i = 0; i < m_ItemList.Count; i++)
        {
            m_ItemList[i].SetViewVisible(false);
        }
    }
    /// <summary>
    /// When a PageScrollRect is present, its page gestures call the same methods as the buttons, so
    /// the bounds checks apply to both.
    /// </summary>
    private void Start()
    {
        PageScrollRect prs = gameObject.GetComponent<PageScrollRect>();
        if(prs != null)
        {
            prs.OnGoPrePageAction = OnClickPrePageBtn;
            prs.OnGoNextPageAction = OnClickNextPageBtn;
        }
    }

}
