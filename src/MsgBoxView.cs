/*
 * Paged list of messages with up to seven rows per page. RefreshData takes MsgBoxControl's live
 * list, sets the page count and page 1, and RefreshView hides every row before filling the current
 * page. Rows are pooled MsgBoxViewItem objects, instantiated from the prefab when the pool is
 * short. A row click returns through RefreshViewWhenOpen, which removes that model and updates the
 * button icon. The view also maps icon types to sprites for rows and for the button.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class MsgBoxView : MonoBehaviour
{
    private const int ItemCountPerPage = 7;

    [SerializeField]
    private GameObject m_MsgBoxItemPreb;
    [SerializeField]
    private MsgBoxControl m_MsgBoxControl;
    [SerializeField]
    private MsgBoxBtnControl m_MsgBoxBtnControl;
    [SerializeField]
    private GridLayoutGroup m_PageScrollGrid;

    [SerializeField]
    private Sprite[] m_IconSprites;

    /// <summary>
    /// Row pool that grows on demand and is destroyed only through ClearList.
    /// </summary>
    private List<MsgBoxViewItem> m_ItemList;

    private int m_CurrentPage;
    private int m_TotalPage;
    private List<MsgBoxItemModel> m_ModelList;

    private int CurrentPage
    {
        get { return m_CurrentPage; }
        set
        {
            // The setter ignores values outside 1..m_TotalPage, so m_TotalPage must be set before
            // assigning.
            if (m_CurrentPage != value && value > 0 && value <= m_TotalPage)
            {
                m_CurrentPage = value;
            }
        }
    }

    public void RefreshData()
    {
        m_ModelList = m_MsgBoxControl.GetMsgList();
        // Examples: 10 messages give 10 / 7 + 1 = 2 pages, and an empty list gives 1 page.
        m_TotalPage = m_ModelList.Count / ItemCountPerPage + 1;
        CurrentPage = 1;

        RefreshView();
    }

    public void RefreshView()
    {
        HideAllItems();

        if (null == m_ItemList)
            m_ItemList = new List<MsgBoxViewItem>();

        if (m_ModelList.Count > 0)
        {
            // Rows on this page are the smaller of 7 and the remaining count; 10 messages on page
            // 2 give 10 - 7 = 3 rows, indices 7 to 9.
            int count = ((m_ModelList.Count - (CurrentPage - 1) * ItemCountPerPage) < ItemCountPerPage
                ? (m_ModelList.Count - (CurrentPage - 1) * ItemCountPerPage)
                : ItemCountPerPage);

            int index = (CurrentPage - 1) * ItemCountPerPage;
            for (int i = index; i < index + count; i++)
            {
                // The pool row at the same index as the model is reused; otherwise a new row is
                // instantiated and appended.
                if (i < m_ItemList.Count)
                {
                    MsgBoxViewItem item = m_ItemList[i];
                    MsgBoxItemModel model = m_ModelList[i];
                    item.InitItem(model, GetIconByType(model.IconType), this);
                    
                    item.gameObject.SetActive(true);
                }
                else
                {
                    GameObject go = Instantiate(m_MsgBoxItemPreb);
                    go.name = "MsgBoxViewItem" + i;
                    // New rows go under the grid, with scale and local position reset after
                    // parenting.
                    go.transform.SetParent(m_PageScrollGrid.transform);
                    go.transform.localScale = Vector3.one;
                    go.transform.localPosition = Vector3.zero;
                    MsgBoxViewItem item = go.GetComponent<MsgBoxViewItem>();

                    MsgBoxItemModel model = m_ModelList[i];
                    item.InitItem(model, GetIconByType(model.IconType), this);   

                    m_ItemList.Add(item);
                }
            }

        }
    }

    public void RefreshViewWhenOpen(MsgBoxItemModel srcModel)
    {
        if(m_ModelList.Contains(srcModel))
        {
            // Removes the handled entry, then updates the button icon and redraws the current page
            // without recomputing the page count.
            m_MsgBoxControl.RemoveMsg(srcModel);
            m_ModelList.Remove(srcModel);
        }

        m_MsgBoxBtnControl.NoticeMsgBox(m_MsgBoxControl.GetMsgBoxShakeStatus());
        RefreshView();
    }

    public void ClearList()
    {
        DestroyAllItems();
    }

    public void OnCloseBtnClick()
    {
        this.gameObject.SetActive(false);
    }

    public void OnClearBtnClick()
    {
        // Destroys every row and clears the models, which runs each message's ignore callback.
        ClearList();
        m_MsgBoxControl.ClearMsg();
    }

    private void HideAllItems()
    {
        if (m_ItemList != null)
        {
            for (int i = 0; i < m_ItemList.Count; i++)
            {
                m_ItemList[i].gameObject.SetActive(false);
            }
        }
    }

    private void DestroyAllItems()
    {
        if (m_ItemList != null)
        {
            for (int i = m_ItemList.Count - 1; i >= 0; i--)
            {
                Destroy(m_ItemList[i].gameObject);
            }
            m_ItemList.Clear();
        }
    }

    void Start()
    {
        // Draws once at start; later opens refresh through MsgBoxControl.ShowUI.
        RefreshData();
    }

    public Sprite GetIconByType(EMsgBoxItemIconType iconType)
    {
        // Finds a sprite by name, using the name from GetIconTypeName or a fixed name for Default.
        // Returns null when no sprite matches.
        for (int i = 0; i < m_IconSprites.Length; i++)
        {
            Sprite iconSprite = m_IconSprites[i];
            if (iconSprite.name == GetIconTypeName(iconType)
                || (iconSprite.name == "icon_xx" && iconType == EMsgBoxItemIconType.Default))
                return iconSprite;
        }
        return null;
    }

    private string GetIconTypeName(EMsgBoxItemIconType iconType)
    {
        if (iconType == EMsgBoxItemIconType.DanceGroup)
            return "icon_wutuan";
        if (iconType == EMsgBoxItemIconType.Mall)
            return "icon_mall";
        if (iconType == EMsgBoxItemIconType.Friend)
            return "icon_haoyou";
        if (iconType == EMsgBoxItemIconType.Qinglv)
            return "icon_gb";
        if (iconType == EMsgBoxItemIconType.RedEvlelope)
            return "box_5400014";
        if (iconType == EMsgBoxItemIconType.Level)
            return "icon_shengji";

        // Unmapped types, Default included, get null, so Default relies on the fixed-name check in
        // GetIconByType.
        return null;
    }
}
