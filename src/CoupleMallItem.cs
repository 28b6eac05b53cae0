/*
 * One row in the exchange shop, built from an exchange entry whose Items string is
 * comma-separated. The first field is the item id, and when there are exactly three fields the
 * third is a duration in seconds, shown as a minute, hour or day label. Clicking the row selects
 * it in the owning CoupleExchangeView and dresses the preview, and the take-off button undresses
 * it and clears the selection. The exchange button checks the love value, then asks for
 * confirmation before sending the exchange request.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoupleMallItem : CommonItemBase
{
    [SerializeField] private Text m_TxtName;
    [SerializeField] private Text m_TxtPrice;
    [SerializeField] private GameObject m_BtnBuy;
    [SerializeField] private Image m_SelectImg;
    [SerializeField] private Button m_TryOffButton;
    [SerializeField] private GameObject m_ButtonGroup;
    [SerializeField] private Text m_LeftTime;
    private CoupleExchangeView m_Control;
    private int m_ItemId;
    private StaticData.ItemStaticData m_ItemStaticData;
    public StaticData.LoverDateExchangeConf m_Conf;

    public StaticData.LoverDateExchangeConf Conf
    {
        get { return m_Conf; }
        set { m_Conf = value; }
    }

    public RectTransform BuyBtn
    {
        get
        {
            return m_BtnBuy.GetComponent<RectTransform>();
        }
    }

    public void InitItem(StaticData.LoverDateExchangeConf exchangeConf, CoupleExchangeView control)
    {
        Conf = exchangeConf;
        m_Control = control;

        // Rows are reused from a pool, so the highlight and buttons are reset on every init.
        m_SelectImg.gameObject.SetActive(false);
        m_ButtonGroup.SetActive(false);

        string[] items = Conf.Items.Split(',');
        if (items.Length > 0)
        {
            // Throws on a non-numeric first entry; an item with no static data gets no take-off
            // button and no name.
            m_ItemId = int.Parse(items[0]);

            m_ItemStaticData = GlobalFunc.GetStaticDataById<StaticData.ItemStaticData>(m_ItemId);

            // The take-off button is shown only for items that have static data and are equipment.
            if (m_ItemStaticData == null || !m_ItemStaticData.IsEquip())
            {
                m_TryOffButton.gameObject.SetActive(false);
            }
            else
            {
                m_TryOffButton.gameObject.SetActive(true);
            }
            base.InitItem(m_ItemId, false, false);
            m_TxtName.text = m_ItemStaticData == null ? string.Empty : m_ItemStaticData.Name;
            m_TxtPrice.text = Conf.LoveValue.ToString();

            // Only a three-field entry sets the time label; the second field is not read.
            if (items.Length == 3)
            {
                SetTimeToShow((int.Parse(items[2])), m_LeftTime);
            }
        }
    }

    private void SetTimeToShow(int time, Text uiText)
    {
        // Zero and negative durations show no text.
        if (time < 0)
        {
            uiText.text = string.Empty;
        }
        else if (time == 0)
        {
            uiText.text = string.Empty;
        }
        else
        {
            // time is in seconds: under a minute gives empty text, under an hour the whole minutes
            // with the minute text, e.g. 150 gives 2 plus the minute text.
            int minutes = time / 60;
            if (minutes == 0)
            {
                uiText.text = string.Empty;
            }
            else if (minutes < 60)
            {
                uiText.text = minutes + SystemTips.GetTipsContent("All_Minute");
            }
            else
            {
                // Further divisions by 60 and 24 pick the hour and day labels, e.g. 7200 gives 2
                // plus the hour text and 86400 gives 1 plus the day text.
                int hours = minutes / 60;
                if (hours < 24)
                {
                    uiText.text = hours + SystemTips.GetTipsContent("All_Hour");
                }
                else
                {
                    int days = hours / 24;
                    uiText.text = days + SystemTips.GetTipsContent("All_Day");
                }
            }
        }
    }

    public void OnShowGoodTips()
    {
        ShowDetailView();
    }

    public void ChangeHightLightState(int goodId)
    {
        // Highlights only when goodId matches this row's exchange id, so -1 clears every row.
        if (Conf.Id == goodId)
        {
            m_SelectImg.gameObject.SetActive(true);
            m_ButtonGroup.SetActive(true);
        }
        else
        {
            m_SelectImg.gameObject.SetActive(false);
            m_ButtonGroup.SetActive(false);
        }
    }

    public void OnClickExchangeBtn()
    {
        // The love value is checked here before confirmation; the request is sent only from
        // OnExchange, when the yes button is pressed.
        if (GamePlayer.MainPlayer.PlayerAttr.AttrData.LoveValue >= Conf.LoveValue)
        {
            string content = SystemTips.GetTipsContent("Couple_EnsureExchange", new string[] { m_ItemStaticData == null ? string.Empty : m_ItemStaticData.Name });
            CommonUI.Instance.TipsBox.ShowYesNoTipsBox(new TipsBoxContent(content, string.Empty, null), "确定", OnExchange, "取消", null, false);
        }
        else
        {
            CommonUI.Instance.BubbleTips.Push(SystemTips.GetTipsContent("Couple_LoveValueNotEnough"), true);
        }
    }

    private void OnExchange()
    {
        ActivityLogic.Instance.SendPlayerDateLoveValueExchangeReq(Conf.Id);
    }

    public void OnClickTryOffBtn()
    {
        // Undresses the preview, then clears the selection on the owning view.
        m_Control.OnTryOffCloth(m_ItemStaticData);
        m_Control.UnSelectItem(Conf.Id);
    }

    public void OnClickItem()
    {
        m_Control.SelectItem(Conf.Id);
        // Selection comes first, so a row without item data still highlights, then shows a
        // not-found bubble instead of a try-on.
        if (m_ItemStaticData == null)
        {
            CommonUI.Instance.BubbleTips.Push("NotFound:" + m_ItemId, false);
        }
        else
        {
            m_Control.OnTryOnCloth(m_ItemStaticData);
        }
    }

    public void OnClickDetailBtn()
    {
        ShowDetailView();
    }
}
