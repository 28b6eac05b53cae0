/*
 * One entry in the auction goods list, holding its config and a displayed number; when its toggle
 * turns on it asks the owning AuctionGoodsGroup to select its config.
 */
using UnityEngine;
using UnityEngine.UI;

public class AuctionGoods : MonoBehaviour
{
    [SerializeField]
    private GBArtTextGroup m_TextGroup;

    [SerializeField]
    private Toggle m_CurToggle;

    private int m_Number;

    private StaticData.AuctionConf m_Config;

    private AuctionGoodsGroup m_Parent;



    public int Number
    {
        get
        {
            return m_Number;
        }
        // Setting the value also redraws the art text, so the stored and shown numbers match.
        set
        {
           m_Number = value;
           m_TextGroup.Init(value);
        }
    }

    public int ActivityId
    {
        get
        {
            if (m_Config != null)
                return m_Config.ActivityId;
            // -1 without a config, the same value AuctionGoodsGroup uses for no selection.
            return -1;
        }
    }

    public void OnClick(Toggle toggle)
    {
        if (toggle.isOn) 
        {
            m_Parent.SelectGoods(m_Config);
        }
    }

    public void Init(int number,StaticData.AuctionConf conf,AuctionGoodsGroup parent)
    {
        m_Config = conf;
        m_Parent = parent;
        // The index is zero-based and the shown number one-based: index 0 shows 1.
        Number = number + 1;
    }

    public void SetViewVisble(bool visible)
    {
        gameObject.SetActive(visible);
        if (!visible)
        {
            // Clearing the toggle on hide means a reused entry starts off and switching it on
            // later is a real change.
            m_CurToggle.isOn = false;
        }
    }
}
