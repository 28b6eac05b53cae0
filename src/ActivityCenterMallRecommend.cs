/*
 * Drives a recommendation page that shows seasonal outfit sets on a preview model of either sex.
 * InitUI picks a section, restoring one cached by OnClickGoActivity, and SectionChange loads that
 * section's config, parses both item lists and starts RefreshItems. RefreshItems creates both
 * preview players if needed, fills the item views for the shown sex, dresses the model through
 * TryOnAll and then updates the try-on and Go buttons. The sex buttons swap which player gets the
 * UI camera and layer. Update finishes the background sprite once its atlas is loaded.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Protocols;
using StaticData;

public class ActivityCenterMallRecommend : ActivityDetailBase
{
    [SerializeField]
    Text m_ActivityDescription;
    [SerializeField]
    Text m_TimeRange;
    [SerializeField]
    Transform m_TopLeftShowModel;
    [SerializeField]
    Transform m_BottomRightShowModel;

    [SerializeField]
    FittingZoom m_FittingZoom;
    [SerializeField]
    RawImage m_ModelView;
    [SerializeField]
    GameObject m_Model;
    [SerializeField]
    Image m_BgImage;
    [SerializeField]
    Button m_BoyButton;
    [SerializeField]
    Button m_GirlButton;

    [SerializeField]
    Transform m_ItemContainer;

    [SerializeField]
    Button m_PrePageBtn;
    [SerializeField]
    Button m_NextPageBtn;

    [SerializeField]
    ActivityContent m_ActivityContent;
    [SerializeField]
    Button m_GoBtn;
    [SerializeField]
    Text m_GoText;

    GamePlayer m_GirlPlayer;
    GamePlayer m_BoyPlayer;
    ESex m_CurShowSex;
    /// <summary>
    /// Item views, filled lazily by the Items property from the children of m_ItemContainer.
    /// </summary>
    List<MallRecommendItem> m_Items = new List<MallRecommendItem>();

    /// <summary>
    /// Position in the key list of MallRecommendConfs, not a config key itself.
    /// </summary>
    int m_CurSection = 0;

    List<CommonItemInfo> m_FemaleItems = new List<CommonItemInfo>();
    List<CommonItemInfo> m_MaleItems = new List<CommonItemInfo>();

    /// <summary>
    /// The loader, icon name and IconSet flag form a handoff: SectionChange starts a load and
    /// clears IconSet, and Update applies the sprite once the atlas is ready.
    /// </summary>
    AtlasLoader m_AtlasLoader = null;
    string m_IconName = string.Empty;
    string m_AltasName = string.Empty;
    bool IconSet = true;

    /// <summary>
    /// Activity ids for the two item lists, used by RefreshGoState and OnClickGoActivity to pick
    /// the activity for the shown sex.
    /// </summary>
    int FemaleItemListActivityId;
    int MaleItemListActivityId;

    /// <summary>
    /// Sex restored from MallRecommendCache; ESex.None means no cached choice. CreateRole consumes
    /// it and resets it to None.
    /// </summary>
    ESex m_CacheSex = ESex.None;

    void OnEnable()
    {
        ShowModel();
    }

    /// <summary>
    /// Releases item views and destroys both preview players, takes down the loading indicator of a
    /// body still building, and clears m_HasInitUI so the next InitUI rebuilds the models and
    /// reapplies any cached section.
    /// </summary>
    void OnDisable()
    {
        HideModel();
        if (CurPlayer != null && CurPlayer.BodyReady == false)
        {
            CommonUI.Instance.LoadingControl.ShowLoading(false);
        }
        for (int i = 0; i < m_Items.Count; i++)
        {
            m_Items[i].Release();
        }

        if (m_BoyPlayer != null)
        {
            GamePlayer.DestoryPlayer(m_BoyPlayer);
            m_BoyPlayer = null;
        }

        if (m_GirlPlayer != null)
        {
            GamePlayer.DestoryPlayer(m_GirlPlayer);
            m_GirlPlayer = null;
        }

        m_ModelView.texture = null;
        m_ModelView.gameObject.SetActive(false);
        m_HasInitUI = false;
    }

    public override void InitUI()
    {
        ActivityStaticData staticData = ActivityLogic.Instance.GetActivityData().GetActivityStaticDataById(m_ActivityId);
        // m_HasInitUI is cleared in OnDisable, so this block runs once per enable cycle.
        if (m_HasInitUI == false)
        {
            m_HasInitUI = true;
            gameObject.SetActive(true);
            m_CurSection = 0;
            // A cache left by OnClickGoActivity restores the section and sex, and is cleared so it
            // applies only once.
            if (ActivityLogic.Instance.GetActivityData().MallRecommendCache != null)
            {
                m_CurSection = ActivityLogic.Instance.GetActivityData().MallRecommendCache.section;
                m_CacheSex = ActivityLogic.Instance.GetActivityData().MallRecommendCache.sex;
                ActivityLogic.Instance.GetActivityData().MallRecommendCache = null;
            }
            SectionChange();
        }
    }

    void SectionChange()
    {
        Dictionary<int, MallRecommendConf> dict = ActivityLogic.Instance.GetActivityData().MallRecommendConfs;
        // Keys are copied into a list so m_CurSection can index them by position; with no configs
        // the page is left unchanged.
        List<int> keys = new List<int>(dict.Keys);
        if(keys.Count == 0)
        {
            return;
        }
        int section = keys[m_CurSection];
        MallRecommendConf conf = dict[section];
        m_TimeRange.text = SystemTips.GetTipsContent("Activity_TimeLimit") + conf.BeginTime + " - " + conf.EndTime;
        FemaleItemListActivityId = conf.FemaleItemListActivityId;
        MaleItemListActivityId = conf.MaleItemListActivityId;

        m_FemaleItems.Clear();
        m_FemaleItems = Parse(conf.FemaleItemList);

        m_MaleItems.Clear();
        m_MaleItems = Parse(conf.MaleItemList);

        // Paging bounds: with three sections, index 0 disables Prev and index 2 disables Next.
        m_PrePageBtn.interactable = (m_CurSection > 0);
        m_NextPageBtn.interactable = (m_CurSection < dict.Count - 1);

        // The background stays hidden until Update finds the new atlas ready and has a sprite to
        // show.
        if (m_BgImage.sprite == null)
        {
            m_BgImage.gameObject.SetActive(false);
        }
        m_IconName = conf.BackgroundName;
        m_AltasName = conf.BackgroundPath;
        m_AtlasLoader = AtlasLoader.LoadAtlas(m_AltasName);
        IconSet = false;

        StartCoroutine(RefreshItems());
    }

    /// <summary>
    /// Entries are separated by '|' and each needs exactly three integer fields, ItemId, Count and
    /// LeftTime. For "1001,1,0|1002,x,0" only the first entry is kept, and "Parse Count Error:x" is
    /// logged for the second. Entries with another field count are skipped without a log.
    /// </summary>
    List<CommonItemInfo> Parse(string conf)
    {
        int innerData = 0;
        bool res = false;
        List<CommonItemInfo> list = new List<CommonItemInfo>();
        string[] split = conf.Split('|');
        foreach (string s in split)
        {
            string[] sub = s.Split(',');
            if (sub.Length == 3)
            {
                CommonItemInfo info = new CommonItemInfo();
                // res marks the entry valid; any failed field clears it, but all three fields are
                // still tried so each error is logged.
                res = true;
                if (int.TryParse(sub[0], out innerData))
                {
                    info.ItemId = innerData;
                }
                else
                {
                    res = false;
                    GlobalFunc.LogError("Parse ItemId Error:" + sub[0]);
                }
                if (int.TryParse(sub[1], out innerData))
                {
                    info.Count = innerData;
                }
                else
                {
                    res = false;
                    GlobalFunc.LogError("Parse Count Error:" + sub[1]);
                }
                if (int.TryParse(sub[2], out innerData))
                {
                    info.LeftTime = innerData;
                }
                else
                {
                    res = false;
                    GlobalFunc.LogError("Parse LeftTime Error:" + sub[2]);
                }
                if (res == true)
                {
                    list.Add(info);
                }
            }
        }
        return list;
    }

    /// <summary>
    /// The Go button is enabled only when the activity linked to the shown sex is not
    /// CLOSED. Otherwise it is greyed to 179/255 per channel.
    /// </summary>
    void RefreshGoState()
    {
        int origId = CurShowSex == ESex.Female ? FemaleItemListActivityId : MaleItemListActivityId;
        PlayerActivityStatus status = ActivityLogic.Instance.GetActivityData().GetActivityStatusById(origId);
        if (status != null && status.activityStatus != ACTIVITY_STATUS_TYPE.CLOSED)
        {
            m_GoBtn.interactable = true;
            m_GoText.color = Color.yellow;
        }
        else
        {
            m_GoBtn.interactable = false;
            float x = 179f / 255f;
            m_GoText.color = new Color(x, x, x, 1);
        }
    }

    List<MallRecommendItem> Items
    {
        get
        {
            // Built on first access only: an empty list is read as not yet filled from the
            // container's children.
            if (m_Items.Count == 0)
            {
                for (int i = 0; i < m_ItemContainer.childCount; i++)
                {
                    m_Items.Add(m_ItemContainer.GetChild(i).GetComponent<MallRecommendItem>());
                }
            }
            return m_Items;
        }
    }

    IEnumerator RefreshItems()
    {
        ShowModel();
        IEnumerator itor = null;
        // Both players are created together, so one null means neither exists yet. CreateRole ends
        // by calling a sex button handler, which starts a RefreshItems of its own.
        if (m_GirlPlayer == null || m_BoyPlayer == null)
        {
            itor = CreateRole();
            while (itor.MoveNext())
                yield return null;
        }

        List<CommonItemInfo> itemIds = CurShowSex == ESex.Male ? m_MaleItems : m_FemaleItems;
        // Only as many views as there are items are shown; with 2 items and 5 views, views 2 to 4
        // are hidden.
        int cnt = Mathf.Min(itemIds.Count, Items.Count);
        for (int i = 0; i < cnt; i++)
        {
            Items[i].gameObject.SetActive(true);
            Items[i].Refresh(itemIds[i], this);
        }
        for (int i = cnt; i < Items.Count; i++)
        {
            Items[i].gameObject.SetActive(false);
        }
        // The model view is hidden while TryOnAll rebuilds the outfit and shown again when it is
        // done.
        m_ModelView.gameObject.SetActive(false);
        itor = TryOnAll();
        while (itor.MoveNext())
        {
            yield return null;
        }
        m_ModelView.gameObject.SetActive(true);
        // Button states are read from the dressed model, so these steps run only after TryOnAll
        // finishes.
        RefreshItemsState();
        RefreshGoState();
    }

    ESex CurShowSex
    {
        get
        {
            return m_CurShowSex;
        }
        set
        {
            m_CurShowSex = value;
        }
    }

    public GamePlayer CurPlayer
    {
        get
        {
            // Depends on m_CurShowSex, which the sex button handlers set.
            return m_CurShowSex == ESex.Male ? m_BoyPlayer : m_GirlPlayer;
        }
    }

    void Update()
    {
        // Polled each frame until the atlas is ready; IconSet then stops further checks until the
        // next SectionChange. The sprite is looked up by the lower-cased icon name.
        if(IconSet == false && m_AtlasLoader != null && m_AtlasLoader.AssetReady == true)
        {
            string lowerStr = m_IconName.ToLower();
            Sprite sp = m_AtlasLoader.GetSprite(lowerStr);
            if(sp != null)
            {
                m_BgImage.sprite = sp;
                m_BgImage.gameObject.SetActive(true);
            }
            else
            {
                m_BgImage.gameObject.SetActive(false);
            }
            IconSet = true;
        }
    }

    void RefreshItemsState()
    {
        // Covers every view, hidden ones too, using each view's own m_ItemId.
        for (int i = 0; i < Items.Count; i++)
        {
            ItemStaticData isd = GlobalFunc.GetStaticDataById<ItemStaticData>(Items[i].m_ItemId);
            bool bOn = CurPlayer.RoleFitting.IsOnCloth(isd);
            Items[i].RefreshButton(bOn);
        }
    }

    public bool IsItemTryOn(MallRecommendItem item)
    {
        ItemStaticData isd = GlobalFunc.GetStaticDataById<ItemStaticData>(item.m_ItemId);
        return CurPlayer.RoleFitting.IsOnCloth(isd);
    }

    public void OnClickPrePageBtn()
    {
        // Guards against paging below the first section; the button is also made non-interactable
        // there by SectionChange.
        if (m_CurSection == 0)
        {
            return;
        }
        m_CurSection--;
        SectionChange();
    }

    public void OnClickNextPageBtn()
    {
        Dictionary<int, MallRecommendConf> dict = ActivityLogic.Instance.GetActivityData().MallRecommendConfs;
        // Guards against paging past the last section.
        if (m_CurSection >= dict.Count - 1)
        {
            return;
        }
        m_CurSection++;
        SectionChange();
    }

    /// <summary>
    /// Dresses the shown player from scratch: every slot from None up to, but not including, Max is
    /// emptied, the default clothes for the player's sex are applied, and then each recommended
    /// item with static data is tried on. InitClothBody is stepped one frame at a time until it
    /// completes.
    /// </summary>
    IEnumerator TryOnAll()
    {
        List<CommonItemInfo> onList = new List<CommonItemInfo>();
        if (CurShowSex == ESex.Female)
        {
            onList.AddRange(m_FemaleItems);
        }
        else
        {
            onList.AddRange(m_MaleItems);
        }
        
        GamePlayer player = CurPlayer;
        if (player != null)
        {
            EItemType partType = EItemType.None;
            while (partType < EItemType.Max)
            {
                player.RoleFitting.ChangeCloth(partType, null);
                ++partType;
            }

            Dictionary<EItemType, int> defaultEquips = ItemBagLogic.Instance.GetAllDefaultClothEquips(player.PlayerAttr.AttrData.Sex);
            foreach (KeyValuePair<EItemType, int> curEquip in defaultEquips)
            {
                ItemStaticData item = GlobalFunc.GetStaticDataById<ItemStaticData>(curEquip.Value);
                player.RoleFitting.ChangeCloth(curEquip.Key, item);
            }

            for (int i = 0; i < onList.Count; i++)
            {
                ItemStaticData isd = GlobalFunc.GetStaticDataById<ItemStaticData>(onList[i].ItemId);
                if(isd != null)
                {
                    player.RoleFitting.TryOnClothLogic(isd);
                }
            }

            IEnumerator itor = player.RoleFitting.InitClothBody();
            while (itor.MoveNext())
            {
                yield return null;
            }
        }
    }

    void ShowModel()
    {
        m_Model.SetActive(true);
    }

    void HideModel()
    {
        m_Model.SetActive(false);
    }

    /// <summary>
    /// Creates logic data for both sexes but builds a body only for the sex to show first: the main
    /// player's sex, or the cached sex when one was stored. The other body is built by BuildPlayer
    /// when its button is first pressed.
    /// </summary>
    IEnumerator CreateRole()
    {
        IEnumerator itor = null;

        m_GirlPlayer = CreatePlayerLogicData(ESex.Female);
        m_BoyPlayer = CreatePlayerLogicData(ESex.Male);

        bool isFemale = GamePlayer.MainPlayer.PlayerAttr.AttrData.Sex == ESex.Female;
        if (m_CacheSex != ESex.None)
        {
            isFemale = m_CacheSex == ESex.Female;
            m_CacheSex = ESex.None;
        }

        if (isFemale == true)
        {
            itor = m_GirlPlayer.CreateBody(EGameLayer.Player_UIBody);
            while (itor.MoveNext())
            {
                yield return null;
            }
            OnClickGirlButton();
        }
        else
        {
            itor = m_BoyPlayer.CreateBody(EGameLayer.Player_UIBody);
            while (itor.MoveNext())
            {
                yield return null;
            }
            OnClickBoyButton();
        }
    }

    /// <summary>
    /// A player of the main player's sex is created from the main player's attributes. The other
    /// sex gets fresh attributes with only Sex set and is dressed in that sex's default clothes.
    /// </summary>
    GamePlayer CreatePlayerLogicData(ESex sex)
    {
        GamePlayer player = null;

        if (GamePlayer.MainPlayer.PlayerAttr.AttrData.Sex == sex)
        {
            player = GamePlayer.CreatePlayer(GamePlayer.MainPlayer.PlayerAttr.AttrData, false);
        }
        else
        {
            PlayerAttrData attrData = new PlayerAttrData();
            attrData.Sex = sex;
            player = GamePlayer.CreatePlayer(attrData, false);

            Dictionary<EItemType, int> defaultEquips = ItemBagLogic.Instance.GetAllDefaultClothEquips(sex);
            foreach (KeyValuePair<EItemType, int> curEquip in defaultEquips)
            {
                ItemStaticData item = GlobalFunc.GetStaticDataById<ItemStaticData>(curEquip.Value);
                player.RoleFitting.TryOnClothLogic(item);
            }
        }
        return player;
    }

    /// <summary>
    /// Moves the shown model to the UI layer and gives it the render camera. The hidden model loses
    /// its camera and goes to the scene layer. The loading indicator stays up until BuildPlayer
    /// finishes building the body, or the page is left.
    /// </summary>
    public void OnClickGirlButton()
    {
        m_BoyButton.gameObject.SetActive(true);
        m_GirlButton.gameObject.SetActive(false);
        CurShowSex = ESex.Female;
        m_GirlPlayer.RoleBody.ChangeBodyLayer(EGameLayer.Player_UIBody);
        CreateUICamera(m_GirlPlayer);
        m_FittingZoom.TargetPlayer = m_GirlPlayer;
        if (m_GirlPlayer.BodyReady == false)
        {
            CommonUI.Instance.LoadingControl.ShowLoading(true);
            StartCoroutine(BuildPlayer(m_GirlPlayer));
        }
        m_BoyPlayer.RoleAni.Stop();
        m_BoyPlayer.DestroyUICamera();
        m_BoyPlayer.RoleBody.ChangeBodyLayer(EGameLayer.Player_SceneBody);

        StartCoroutine(RefreshItems());
    }

    /// <summary>
    /// Mirrors OnClickGirlButton with the roles of the two players swapped.
    /// </summary>
    public void OnClickBoyButton()
    {
        m_BoyButton.gameObject.SetActive(false);
        m_GirlButton.gameObject.SetActive(true);
        CurShowSex = ESex.Male;
        m_BoyPlayer.RoleBody.ChangeBodyLayer(EGameLayer.Player_UIBody);
        CreateUICamera(m_BoyPlayer);
        m_FittingZoom.TargetPlayer = m_BoyPlayer;
        if (m_BoyPlayer.BodyReady == false)
        {
            CommonUI.Instance.LoadingControl.ShowLoading(true);
            StartCoroutine(BuildPlayer(m_BoyPlayer));
        }
        m_GirlPlayer.RoleAni.Stop();
        m_GirlPlayer.DestroyUICamera();
        m_GirlPlayer.RoleBody.ChangeBodyLayer(EGameLayer.Player_SceneBody);

        StartCoroutine(RefreshItems());
    }

    public void OnClickResumeBtn()
    {
        StartCoroutine(Resume_Routine());
    }

    public void OnClickGoActivity()
    {
        // Stores the current section and sex so InitUI can return to this view. The linked
        // activity opens in the activity center when it is listed there, opens the auction window
        // for auction types, and does nothing otherwise.
        int origId = CurShowSex == ESex.Female ? FemaleItemListActivityId : MaleItemListActivityId;
        ACTIVITY_TYPE actType = ActivityLogic.Instance.GetActivityData().GetActivityTypeById(origId);
        bool bIn = ActivityLogic.Instance.GetActivityData().IsInActivityCenter(origId);
        ActivityLogic.Instance.GetActivityData().MallRecommendCache = new MallRecommendCache()
        {
            section = m_CurSection,
            sex = CurShowSex
        };
        if (bIn == true)
        {
            StartCoroutine(m_ActivityContent.ShowView(origId));
        }
        else if(actType == ACTIVITY_TYPE.Auction || actType == ACTIVITY_TYPE.AuctionDark)
        {
            AuctionShowInfo info = new AuctionShowInfo();
            info.toShowActivityId = origId;
            info.toShowSex = LoginLogic.loginLogic.m_MainPlayerAttr.Sex;
            UIManager.ShowUISync(EWndID.UI_Auction, info, EWndID.UI_ActivityCenter);
        }
    }

    /// <summary>
    /// Same reset as TryOnAll, but only the default clothes are applied, then the try-on buttons
    /// are refreshed.
    /// </summary>
    IEnumerator Resume_Routine()
    {
        GamePlayer player = CurPlayer;
        if (player != null)
        {
            EItemType partType = EItemType.None;
            while (partType < EItemType.Max)
            {
                player.RoleFitting.ChangeCloth(partType, null);
                ++partType;
            }

            Dictionary<EItemType, int> defaultEquips = ItemBagLogic.Instance.GetAllDefaultClothEquips(player.PlayerAttr.AttrData.Sex);
            foreach (KeyValuePair<EItemType, int> curEquip in defaultEquips)
            {
                ItemStaticData item = GlobalFunc.GetStaticDataById<ItemStaticData>(curEquip.Value);
                player.RoleFitting.ChangeCloth(curEquip.Key, item);
            }

            IEnumerator itor = player.RoleFitting.InitClothBody();
            while (itor.MoveNext())
            {
                yield return null;
            }
        }
        RefreshItemsState();
    }

    /// <summary>
    /// The camera is framed by the two corner transforms and sized to the model view rect, and its
    /// target texture is shown in the RawImage.
    /// </summary>
    void CreateUICamera(GamePlayer player)
    {
        m_ModelView.gameObject.SetActive(false);
        Vector2 size = m_ModelView.transform.GetComponent<RectTransform>().rect.size;
        Camera cam = player.CreateUICamera(m_TopLeftShowModel.position, m_BottomRightShowModel.position, size);
        m_FittingZoom.TargetPlayer = player;
        m_ModelView.texture = cam.targetTexture;
        m_ModelView.gameObject.SetActive(true);
    }

    /// <summary>
    /// Builds the body on the UI layer and then hides the loading indicator shown by the sex button
    /// handler.
    /// </summary>
    IEnumerator BuildPlayer(GamePlayer player)
    {
        IEnumerator itor = player.CreateBody(EGameLayer.Player_UIBody);
        while (itor.MoveNext())
        {
            yield return null;
        }

        CommonUI.Instance.LoadingControl.ShowLoading(false);
    }

    /// <summary>
    /// Steps the fitting coroutine on the current player, yielding one frame per step; TryOffCloth
    /// works the same way.
    /// </summary>
    IEnumerator TryOnCloth(ItemStaticData item)
    {
        IEnumerator itor = CurPlayer.RoleFitting.TryOnCloth(item);
        while (itor.MoveNext())
        {
            yield return null;
        }
    }

    IEnumerator TryOffCloth(ItemStaticData item)
    {
        IEnumerator itor = CurPlayer.RoleFitting.TryOffCloth(item);
        while (itor.MoveNext())
        {
            yield return null;
        }
    }

    /// <summary>
    /// Null items are ignored; otherwise the try-on runs as a coroutine on this component.
    /// </summary>
    public void OnTryOnCloth(ItemStaticData item)
    {
        if (item == null)
        {
            return;
        }
        StartCoroutine(TryOnCloth(item));
    }

    public void OnTryOffCloth(ItemStaticData item)
    {
        if (item == null)
        {
            return;
        }
        StartCoroutine(TryOffCloth(item));
    }
}
