/*
 * Drives the "add friend" window, which has two tabs: index 0 requests recommended players from
 * the server and index 1 searches by name. Tab clicks and the search and refresh buttons send
 * requests and start the shared network wait. The response events arrive through EventManager
 * listeners, which are only registered while the panel is enabled. Each response stops the wait
 * and rebuilds the list only if its tab is still current. AddFriendItem rows are pooled: a rebuild
 * moves them under m_UnActiveRoot and then reuses them from that pool before instantiating new
 * ones.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Protocols;

public class AddFriendPanel : MonoBehaviour
{
    [SerializeField] private RectTransform m_ItemContainer;
    [SerializeField] private InputField m_SearchInputField;
    [SerializeField] private NearPlayerPanel m_NearPlayerPanel;
    [SerializeField] private GameObject m_NearByBtn;
    [SerializeField] private List<Toggle> m_Toggles;
    [SerializeField] private AddFriendItem m_SampleFriendElemPrefab;
    [SerializeField] private RectTransform m_UnActiveRoot;
    [SerializeField] private RectTransform m_SearchDown;
    [SerializeField] private RectTransform m_RecommendDown;

    /// <summary>
    /// Page size for search results. Only page 0 is ever rendered, so at most this many results are
    /// shown.
    /// </summary>
    private int m_SearchFriendPerPageNum = 6;
    /// <summary>
    /// -1 means no tab is selected. This value makes the next tab selection always run RefreshTab,
    /// even if it is the same tab as before.
    /// </summary>
    private int m_CurTab = -1;
    private List<AddFriendItem> m_FriendElems = new List<AddFriendItem>();
    /// <summary>
    /// Pool of rows that are not in use. They are parented under m_UnActiveRoot and taken from the
    /// front by CheckCreateFriendElem.
    /// </summary>
    private List<AddFriendItem> m_UnActiveFriendElems = new List<AddFriendItem>();

    private void Start()
    {
        m_NearByBtn.SetActive(false);
    }

    private void OnEnable()
    {
        // Listeners are added on enable and removed on disable with a delegate for the same
        // methods. Responses that arrive while the panel is disabled are therefore ignored.
        EventManager.AddL2UEventListener("L2U_Friend_RecommendFriendRsp", new Callback(Process_RecommendFriendRsp));
        EventManager.AddL2UEventListener("L2U_Friend_SearchFriendRsp", new Callback(Process_SearchFriendRsp));
    }

    private void OnDisable()
    {
        EventManager.RemoveL2UEventListener("L2U_Friend_RecommendFriendRsp", new Callback(Process_RecommendFriendRsp));
        EventManager.RemoveL2UEventListener("L2U_Friend_SearchFriendRsp", new Callback(Process_SearchFriendRsp));
    }

    public void ShowVeiw(int index)
    {
        gameObject.SetActive(true);
        InitToggles();
        gameObject.transform.SetAsLastSibling();

        // Any index other than 0 or 1 is clamped to the search tab. For example, ShowVeiw(5) opens
        // tab 1.
        if (index > 1 || index < 0)
        {
            index = 1;
        }
        m_Toggles[index].isOn = true;
    }

    public void OnClickTab(Toggle toggle)
    {
        // Toggles that turn off also reach this method, and only a toggle turning on causes any
        // work.
        if (toggle.isOn)
        {
            int index = m_Toggles.IndexOf(toggle);

            if (m_CurTab != index)
            {
                // The active tab toggle is made non-interactable so the user cannot click it
                // again, and every other toggle that was locked is unlocked.
                toggle.interactable = false;
                for (int i = 0; i < m_Toggles.Count; i++)
                {
                    if ((i != index) && (m_Toggles[i].interactable == false))
                    {
                        m_Toggles[i].interactable = true;
                    }
                }

                m_CurTab = index;

                RefreshTab(m_CurTab);
            }
        }
    }

    public void OnClose()
    {
        gameObject.SetActive(false);
        m_CurTab = -1;
    }

    public void OnClickGetNearPlayers()
    {
    }
    public void OnClickSearch()
    {
        // An empty query sends nothing and starts no wait.
        if (m_SearchInputField.text != string.Empty)
        {
            SearchFriendReq req = new SearchFriendReq();
            req.condition = ESearchFriendCondition.Name;
            req.value = m_SearchInputField.text;
            ClientNet.SendMessage(req);
            CommonUI.Instance.NetWaitControl.StartWaiting(ProtoID.CMD_FRIEND_SEARCH_FRIEND_RSP);
        }
    }
    public void OnClickRefresh()
    {
        RecommendFriendReq req = new RecommendFriendReq();
        ClientNet.SendMessage(req);
        CommonUI.Instance.NetWaitControl.StartWaiting(ProtoID.CMD_FRIEND_RECOMMEND_FRIEND_RSP);
    }

    /// <summary>
    /// Rounds up, so 13 results at 6 per page give 3 pages. An empty result list gives 0.
    /// </summary>
    private int TotalSearchFriendPage { get { return Mathf.CeilToInt((float)FriendLogic.Instance.SearchFriends.Count / (float)m_SearchFriendPerPageNum); } }


    private List<Protocols.FriendInfo> GetSearchFriendsOnePage(int pageIdx)
    {
        List<Protocols.FriendInfo> friends = new List<Protocols.FriendInfo>();
        // Out-of-range pages return an empty list. With 0 results, the total is 0, so page 0 is
        // greater than -1 and the method returns empty.
        if (pageIdx > TotalSearchFriendPage - 1)
        {
            return friends;
        }
        // Example with 13 results and page 2: startIdx is 12 and endIdx is min(18, 13) = 13, so
        // one item is returned.
        int startIdx = pageIdx * m_SearchFriendPerPageNum;
        int endIdx = Mathf.Min(pageIdx * m_SearchFriendPerPageNum + m_SearchFriendPerPageNum, FriendLogic.Instance.SearchFriends.Count);
        return FriendLogic.Instance.SearchFriends.GetRange(startIdx, endIdx - startIdx);
    }

    private void InitToggles()
    {
        // All toggles are turned off while their parent is inactive and then the parent is
        // reactivated. After this, the isOn = true set by ShowVeiw is a real change.
        if (m_Toggles.Count > 0)
        {
            m_Toggles[0].transform.parent.gameObject.SetActive(false);
            for (int i = 0; i < m_Toggles.Count; i++)
            {
                m_Toggles[i].isOn = false;
            }
            m_Toggles[0].transform.parent.gameObject.SetActive(true);
        }
    }

    private void RefreshTab(int tab)
    {
        // Rows are cleared before any request, so the previous tab's list never shows under the
        // new tab.
        ClearAllFriendElem();
        switch (tab)
        {
            case 0:
                RecommendFriendReq req = new RecommendFriendReq();
                ClientNet.SendMessage(req);
                CommonUI.Instance.NetWaitControl.StartWaiting(ProtoID.CMD_FRIEND_RECOMMEND_FRIEND_RSP);
                m_SearchDown.gameObject.SetActive(false);
                m_RecommendDown.gameObject.SetActive(true);
                break;
            case 1:
                // The search tab sends nothing on entry. The list stays empty until OnClickSearch
                // gets a response.
                m_SearchInputField.text = string.Empty;
                m_SearchDown.gameObject.SetActive(true);
                m_RecommendDown.gameObject.SetActive(false);
                break;
        }
    }

    private void Process_RecommendFriendRsp()
    {
        // The wait is stopped even when the tab has changed since the request. The list is only
        // rebuilt if the recommend tab is still current.
        CommonUI.Instance.NetWaitControl.StopWaiting();
        if (m_CurTab == 0)
        {
            ClearAllFriendElem();
            this.CheckCreateFriendElem(FriendLogic.Instance.RecommendFriends, m_ItemContainer);
        }
    }

    private void Process_SearchFriendRsp()
    {
        CommonUI.Instance.NetWaitControl.StopWaiting();
        if (m_CurTab == 1)
        {
            ClearAllFriendElem();
            // Only the first page of search results is displayed.
            this.CheckCreateFriendElem(this.GetSearchFriendsOnePage(0), m_ItemContainer);
        }
    }

    private void ClearAllFriendElem()
    {
        // Every row in use moves to the pool. The loop reparents the whole pool, including rows
        // that were already there.
        m_UnActiveFriendElems.AddRange(m_FriendElems);
        for (int i = 0; i < m_UnActiveFriendElems.Count; i++)
        {
            m_UnActiveFriendElems[i].gameObject.transform.SetParent(m_UnActiveRoot);
        }
        m_FriendElems.Clear();
    }


    private void CheckCreateFriendElem(List<Protocols.FriendInfo> friends, RectTransform parent)
    {
        // The loop starts at the count of rows in use. Callers clear that list first, so every
        // friend gets a row.
        for (int i = m_FriendElems.Count; i < friends.Count; ++i)
        {
            AddFriendItem friendElem;
            if (m_UnActiveFriendElems.Count > 0)
            {
                friendElem = m_UnActiveFriendElems[0];
                m_UnActiveFriendElems.RemoveAt(0);
                friendElem.transform.SetParent(parent);
            }
            else
            {
                GameObject obj = Instantiate(m_SampleFriendElemPrefab.gameObject);
                obj.transform.SetParent(parent);
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localScale = Vector3.one;
                friendElem = obj.GetComponent<AddFriendItem>();
            }
            friendElem.FriendInfo = friends[i];
            m_FriendElems.Add(friendElem);
        }
    }
}
