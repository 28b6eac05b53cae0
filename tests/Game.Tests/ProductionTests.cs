/*
 * Drives the gem-synthesis, halo-building and exhibition windows end to end. Each test fills
 * static tables, seeds the bag through item-update notifications, opens a window, then checks its
 * texts and buttons and the requests the client sends. The nested Server accepts the client's real
 * socket, so a test can read each sent frame or confirm that nothing was sent. Replies are
 * injected through the dispatcher, not sent over the wire. Every test gets a reset engine loop and
 * its own app folder, and Dispose clears the bag, mall goods and tables so nothing leaks into the
 * next test in the collection.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Protocols;
using StaticData;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

[Collection("ClientNet")]
public class ProductionTests : IDisposable
{
    /// <summary>
    /// The notification sets the bag count rather than adding to it: 25 followed by 5 reads as 5 in
    /// the first test.
    /// </summary>
    static void Bag(int itemId, int count)
    {
        ItemUpdateNtf ntf = new ItemUpdateNtf();
        ntf.items[itemId] = count;
        GameHarness.Dispatch(ProtoID.CMD_ITEM_UPDATE_NTF, ntf);
    }

    static string Tip()
    {
        return CommonUI.Instance.TipsBox.transform.Find("Text").GetComponent<Text>().text;
    }

    /// <summary>A new world with a main player, as after login.</summary>
    static PlayerAttrData Player()
    {
        // An empty bone file is enough for the loader to become ready; RunUntil pumps frames and
        // the assert fails if it never does. The main player's attribute data is returned so a
        // test can set money, VIP state or sex afterward.
        Directory.CreateDirectory(GlobalDefine.AppDir + "/Dress");
        File.WriteAllBytes(GlobalDefine.AppDir + "/Dress/bone.drs", new byte[0]);
        BoneLoader bone = BoneLoader.LoadBone();
        Assert.True(EngineLoop.RunUntil(() => bone.AssetReady));
        return GamePlayer.CreatePlayer(new PlayerAttrData(), true).PlayerAttr.AttrData;
    }

    readonly TempAppDir m_Dir;

    public ProductionTests()
    {
        EngineLoop.Reset();
        m_Dir = new TempAppDir();
    }

    public void Dispose()
    {
        EngineLoop.Reset();
        m_Dir.Dispose();
        ItemBagLogic.Instance.ClearLogicData();
        MomoMallData.Instance.MomoGoodsList.Clear();
        ClearTables();
    }

    /// <summary>
    /// Stands for the server's socket: what the client sends arrives here.
    /// </summary>
    sealed class Server : IDisposable
    {
        /// <summary>
        /// Port 0 lets the OS choose a free loopback port, which the constructor reads back from
        /// LocalEndpoint.
        /// </summary>
        readonly TcpListener m_Listener = new TcpListener(IPAddress.Loopback, 0);
        readonly TcpClient m_Client;

        public Server()
        {
            m_Listener.Start();
            ClientNet.ConnectServer("127.0.0.1", ((IPEndPoint)m_Listener.LocalEndpoint).Port);
            // Accepting pairs the client's socket with m_Client before Queued drains what the
            // connect queued.
            m_Client = m_Listener.AcceptTcpClient();
            Queued();
        }

        static void Queued()
        {
            // Polls the client's queue every 10 ms until GetMessage yields something, failing
            // after 500 tries (about five seconds).
            for (int i = 0; ClientNet.GetMessage() == null; i++, Thread.Sleep(10))
                Assert.True(i < 500);
        }

        public ProtoBody Next()
        {
            // Blocks until one whole frame arrives and returns its body, which tests cast to the
            // expected request type.
            return ProtoTable.ReadFrame(m_Client.GetStream()).GetBody();
        }

        public bool Idle()
        {
            // True only when no bytes arrived within 50 ms, which is how a test proves a click
            // sent nothing.
            Thread.Sleep(50);
            return m_Client.Available == 0;
        }

        public void Dispose()
        {
            // Disconnects first and waits for the client to queue a message again, so it is
            // consumed here before the sockets close.
            ClientNet.DisconnectServer();
            Queued();
            m_Client.Close();
            m_Listener.Stop();
        }
    }

    /// <summary>
    /// Gem 5002 needs 10 of item 5001 plus 250 money. With 25 owned, the counter's max is 25 / 10 =
    /// 2 in integer terms, the owned count shows green, and without VIP both cost fields read 250.
    /// </summary>
    [Fact]
    public void GemChainShowsSynthesisWithVipCost_SendsAndRefreshesOnReply_LevelZeroOpensDetail_QuickBuyAsksFirst()
    {
        Table(Row<ItemStaticData>("Id", 5000, "Name", "Dust", "Desc", "d", "Tips", "t"), Row<ItemStaticData>("Id", 5001), Row<ItemStaticData>("Id", 5002));
        Table(Row<JewelConf>("Id", 10, "ItemId", 5000), Row<JewelConf>("Id", 11, "ItemId", 5002, "JewelLevel", 1, "NeedItem", "5001,10", "CostdMoneyType", 1, "CostdMoneyNum", 250));
        Table(Row<JewelDropConf>("Id", 1, "ItemId", 5000, "Type", 3));
        Table(Row<VipPrivilegeConf>("Id", 1, "VipLevel", 3, "ReduceConsumption", 15));
        BuildData.Instance.LoadHalosData();
        PlayerAttrData attr = Player();
        attr.CurrencyG = 1000;
        Bag(5001, 25);
        using (Server server = new Server())
        {
            UIManager.ShowUISync(EWndID.UI_Build);
            BuildUIControl wnd = (BuildUIControl)UIManager.uimanager.GetUIWnd(EWndID.UI_Build);
            SynthetizeGemstoneView syn = wnd.GetComponentInChildren<SynthetizeGemstoneView>(true);
            FigureRegulator regulator = syn.GetComponentInChildren<FigureRegulator>(true);
            wnd.ShowSynView(5002);
            Assert.True(wnd.transform.Find("m_StoneSelectView/m_Toggles_1").GetComponent<Toggle>().isOn);
            Assert.Equal("<color=#00FF00FF>25</color>/10", TextOf(syn, "m_NeedQuantity"));
            Assert.Equal((1, 2), (regulator.Quantity, regulator.MaxNum));
            Assert.Equal(("250", "250"), (TextOf(syn, "m_NeedMoneyQuantity"), TextOf(syn, "m_AfterReduceMoneyQuantity")));
            Assert.True(syn.transform.Find("m_SynthetizeBtn").GetComponent<Button>().interactable);

            // VIP level 3 gives a 15 percent reduction: 250 × 0.85 = 212.5, which is shown as 212.
            attr.IsVip = true;
            attr.VipLevel = 3;
            wnd.ShowSynView(5002);
            Assert.Equal("212", TextOf(syn, "m_AfterReduceMoneyQuantity"));

            // The click sends JewelConf id 11 with count 1. After the reply, the bag's 5 is below
            // the 10 needed, so the count turns red, the reduced cost reads 0 and the button turns
            // off.
            ExampleHost.Click(syn.transform.Find("m_SynthetizeBtn").gameObject);
            Assert.Equal(new[] { (11, 1) }, ((SynthesizeJewelReq)server.Next()).id_dict.Select(p => (p.Key, p.Value)));
            Bag(5001, 5);
            GameHarness.Dispatch(ProtoID.CMD_SYNTHRSIZE_JEWEL_RSP, new SynthesizeJewelRsp());
            Assert.Equal(SystemTips.GetTipsContent("Build_SynthesizeSuccess"), Tip());
            Assert.Equal("<color=red>5</color>/10", TextOf(syn, "m_NeedQuantity"));
            Assert.Equal("0", TextOf(syn, "m_AfterReduceMoneyQuantity"));
            Assert.False(syn.transform.Find("m_SynthetizeBtn").GetComponent<Button>().interactable);

            wnd.ShowSynView(7777);
            Assert.Equal(SystemTips.GetTipsContent("Produce_CannotSynthetize"), Tip());

            // JewelConf id 10 has no JewelLevel, so item 5000 opens the detail view instead,
            // filled from the item's Name, Desc and Tips.
            wnd.ShowSynView(5000);
            ProduceDetailView detail = wnd.GetComponentInChildren<ProduceDetailView>();
            Assert.Equal(("Dust", "d", "t"), (TextOf(detail, "m_ProduceItemName"), TextOf(detail, "m_Describe"), TextOf(detail, "m_Source")));
            Assert.Equal(Color.yellow, detail.transform.Find("m_ProduceItemName").GetComponent<Text>().color);
            Assert.Equal((true, false), (detail.transform.Find("m_SynBtn").gameObject.activeSelf, detail.transform.Find("m_BuyBtn").gameObject.activeSelf));

            // A two-placeholder format lets the shown confirmation be compared with GetTipsContent
            // given the same name and price.
            File.WriteAllText(m_Dir.PathOf("systemtip.txt"), "Build_QuickBuyTip={0} for {1}?\n");
            SystemTipsMgr.LoadSysTip();
            // With a type-2 drop row and a mall listing for 5000 priced 30, the detail view shows
            // its buy button.
            Table(Row<JewelDropConf>("Id", 2, "ItemId", 5000, "Type", 2));
            MallGoodsListRsp list = new MallGoodsListRsp();
            list.goods.Add(new MomoGoods { Id = 61, itemId = 5000, listTimerOrCountData = { new MomoGoodsPrice { price = 30 } } });
            Dispatch(ProtoID.CMD_MALL_GOODS_LIST_RSP, list);
            wnd.ShowSynView(5000);
            Assert.True(detail.transform.Find("m_BuyBtn").gameObject.activeSelf);
            // The buy click only shows a confirmation. Idle proves no request left before Yes;
            // after Yes, the purchase carries goods id 61.
            detail.OnClickButBtn();
            Assert.Equal(SystemTips.GetTipsContent("Build_QuickBuyTip", "Dust", "30"), Tip());
            Assert.True(server.Idle());
            CommonUI.Instance.TipsBox.transform.Find("Yes").GetComponent<Button>().onClick.Invoke();
            Assert.Equal(61, ((PlayerBuyMerchandiseReq)server.Next()).items.Single().id);
        }
    }

    /// <summary>
    /// Ten owned at 3 per make allows 10 / 3 = 3. SetMaxNum after two adds must keep the chosen 2
    /// and the max of 3.
    /// </summary>
    [Fact]
    public void BatchRowMaxStaysWhatTheMaterialsAllowAfterASelection()
    {
        Table(Row<ItemStaticData>("Id", 5002));
        Bag(5001, 10);
        SynthetizeGemstoneElem row = new GameObject("Row").AddComponent<SynthetizeGemstoneElem>();
        row.Init(Row<JewelConf>("Id", 11, "ItemId", 5002, "NeedItem", "5001,3"));
        FigureRegulator count = row.GetComponentInChildren<FigureRegulator>();
        count.OnClickAdd();
        count.OnClickAdd();
        row.SetMaxNum();
        Assert.Equal((2, 3), (count.Quantity, count.MaxNum));
    }

    /// <summary>
    /// NeedJewelList asks for 2 of stone 5002. With 1 owned the box reads 1/2, and building only
    /// raises the not-enough tip without sending anything.
    /// </summary>
    [Fact]
    public void HaloBuildBoxChecksStonesBeforeSending_ReplyTagsTheMadeHaloMax()
    {
        Player();
        Table(Row<ItemStaticData>("Id", 5002), Row<ItemStaticData>("Id", 9001, "Name", "Halo", "Type", (int)EItemType.Suit_Halos, "ModuleName", "halo"));
        Table(Row<ProduceItemConf>("Id", 7, "ItemId", 9001, "GoodsLevel", 3, "NeedPreGoodsId", 9000, "NeedJewelList", "1,5002,2"));
        Table(Row<HalosGorgeousConf>("Id", 9001, "Gorgeous", 120));
        using (Server server = new Server())
        {
            UIManager.ShowUISync(EWndID.UI_Build);
            BuildUIControl wnd = (BuildUIControl)UIManager.uimanager.GetUIWnd(EWndID.UI_Build);
            HaloUIItem item = wnd.transform.Find("m_TryOnHaloView/m_ItemParent/Item7").GetComponent<HaloUIItem>();
            item.OnClick();
            Assert.Equal(9001, GamePlayer.MainPlayer.RoleFitting.GetCloth(EItemType.Suit_Halos).Id);
            Bag(5002, 1);
            item.OnClickBuild();
            HalosBuildBox box = wnd.GetComponentInChildren<HalosBuildBox>();
            Assert.Equal(("Halo", "120", "1/2"), (TextOf(box, "m_HalosName"), TextOf(box, "m_Gorgeous"), TextOf(box, "m_Stones_0/m_Quantity")));
            box.OnClickBuildBtn();
            Assert.Equal(SystemTips.GetTipsContent("Build_StonesNotEnough"), Tip());
            Assert.True(server.Idle());

            // The box refreshes from the bag notification alone. The request names ProduceItemConf
            // id 7, not the item id.
            Bag(5002, 3);
            Assert.Equal("3/2", TextOf(box, "m_Stones_0/m_Quantity"));
            box.OnClickBuildBtn();
            Assert.Equal(7, ((ProduceHalosReq)server.Next()).id);

            Assert.True(item.transform.Find("m_BuildBtn").gameObject.activeSelf);
            // Once the bag holds the made halo and the reply arrives, the tile swaps its build
            // button for the max-level tag.
            Bag(9001, 1);
            Dispatch(ProtoID.CMD_PRODUCE_HALOS_RSP, new ProduceHalosRsp());
            Assert.Equal((true, false), (item.transform.Find("m_MaxLevelTag").gameObject.activeSelf, item.transform.Find("m_BuildBtn").gameObject.activeSelf));
            Assert.Equal(SystemTips.GetTipsContent("Build_ProduceHalosSuccess"), Tip());
        }
    }

    /// <summary>
    /// Of 21 ornaments, one is male, leaving 20 for the female player. At nine per page that is 9,
    /// 9 and 2: three pages.
    /// </summary>
    [Fact]
    public void ExhibitionPagesNineByButtonsAndSwipe()
    {
        Player().Sex = ESex.Female;
        Table(Enumerable.Range(1, 21).Select(id => Row<CostumeOrnament>("Id", id, "Sex", id == 21 ? ESex.Male : ESex.Female)).ToArray());
        UIManager.ShowUISync(EWndID.UI_ExhibitionHall);
        ExhibitionView view = UIManager.uimanager.GetUIWnd(EWndID.UI_ExhibitionHall).GetComponentInChildren<ExhibitionView>();
        EngineLoop.RunFrame();
        Assert.Equal("1/3", TextOf(view, "m_PageText"));
        Assert.False(view.transform.Find("m_PrePageButton").GetComponent<Button>().interactable);

        // The next button goes to page 2. The drag then ends left of its press point, since
        // position stays at zero while pressPosition is 100, and reaches page 3 with its 2 items.
        ExampleHost.Click(view.transform.Find("m_NextPageButton").gameObject);
        view.GetComponent<PageScrollRect>().OnEndDrag(new PointerEventData(null) { pressPosition = new Vector2(100, 0) });
        Assert.Equal("3/3", TextOf(view, "m_PageText"));
        Assert.Equal(2, view.transform.Find("m_ItemParent").GetComponentsInChildren<ExhibitionItem>().Length);

        // With the table emptied, reopening still shows one page rather than zero.
        Table<CostumeOrnament>();
        UIManager.ShowUISync(EWndID.UI_ExhibitionHall);
        Assert.Equal("1/1", TextOf(view, "m_PageText"));
    }
}
