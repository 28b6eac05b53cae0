/*
 * Shows one halo entry in a try-on list: name, level badge, gorgeousness value, a max-level tag,
 * and a selected state that swaps the try-on button for build and take-off buttons. Atach must
 * pass in the TryOnHaloView before any click, because every click handler forwards to that view.
 * Init fills the display from a ProduceItemConf, and ChangeHightLightState is later called with a
 * selected item id to switch the buttons.
 */
using UnityEngine;
using UnityEngine.UI;

public class HaloUIItem : CommonItemBase
{
    [SerializeField]
    GameObject m_BuildBtn;        //制作按钮

    [SerializeField]
    GameObject m_TryOffBtn;            //试穿按钮

    [SerializeField]
    GameObject m_TryOnBtn;

    [SerializeField]
    Text m_ItemName;                        //头环的名称
    [SerializeField]
    GameObject m_SelectImg;             //选中状态显示

    [SerializeField]
    Image m_LevelImg;           //头环的等级（缺角或者完整）

    [SerializeField]
    Sprite[] m_LevelSprites;

    [SerializeField]
    GameObject m_MaxLevelTag;

    [SerializeField]
    Text m_Gorgeous;

    TryOnHaloView m_TryOnHaloView;

    StaticData.ProduceItemConf m_Conf;

    public StaticData.ProduceItemConf Conf
    {
        get
        {
            return m_Conf;
        }
    }


    public void Atach(TryOnHaloView tryHaloView)
    {

        m_TryOnHaloView = tryHaloView;

    }

    /// <summary>
    /// 改变单个物品的选中状态
    /// </summary>
    /// <param name="targetId"></param>
    public void ChangeHightLightState(int targetId)
    {
        // Only the item whose config item id matches targetId becomes selected; if it matches but
        // the item has no static data, the buttons stay as they were.
        if (m_Conf != null && m_Conf.ItemId == targetId)
        {
            if (ItemStaticData != null)
            {
                m_SelectImg.SetActive(true);
                // The build button needs GoodsLevel 3 or lower and a hidden max tag, so Init must
                // run first to set that tag.
                m_BuildBtn.SetActive(m_Conf.GoodsLevel <= 3 && !m_MaxLevelTag.activeSelf);
                m_TryOffBtn.SetActive(true);
                m_TryOnBtn.SetActive(false);
            }
        }
        else
        {
            m_SelectImg.SetActive(false);
            m_BuildBtn.SetActive(false);
            m_TryOffBtn.SetActive(false);
            m_TryOnBtn.SetActive(true);
        }
    }

    //设置满级
    public void SetMaxTag(bool visibel)
    {
        m_MaxLevelTag.SetActive(visibel);
        if (visibel)
        {
            m_BuildBtn.gameObject.SetActive(false);
        }
    }


    /// <summary>
    /// 物品的初始化
    /// </summary>
    public void Init(StaticData.ProduceItemConf conf)
    {
        // The max tag shows for GoodsLevel 3 or above only when the bag holds at least one of the
        // item; for example, level 3 with a count of 0 leaves it hidden.
        m_MaxLevelTag.SetActive(conf.GoodsLevel >= 3 && ItemBagLogic.Instance.GetItemCount(conf.ItemId) > 0);
        base.InitItem(conf.ItemId, false, false);
        m_ItemName.text = (ItemStaticData == null) ? string.Empty : ItemStaticData.Name;
        m_BuildBtn.SetActive(false);
        m_Conf = conf;
        // GoodsLevel counts from 1, so level 2 picks m_LevelSprites[1]; a level of 0 or one past
        // the array clears the sprite.
        if (conf.GoodsLevel >= 1 && conf.GoodsLevel <= m_LevelSprites.Length)
        {
            m_LevelImg.sprite = m_LevelSprites[conf.GoodsLevel - 1];
        }
        else
        {
            m_LevelImg.sprite = null;
        }

        // With no gorgeousness config the label reads 0, and a missing label is skipped.
        StaticData.HalosGorgeousConf gorgeousConf=BuildLogic.Instance.GetHaloCorgeousByItemId(conf.ItemId);
        if (m_Gorgeous != null && gorgeousConf!=null)
        {
            m_Gorgeous.text = gorgeousConf.Gorgeous.ToString();
        }
        else if (m_Gorgeous != null)
        {
            m_Gorgeous.text = "0";
        }
    }

    public void OnClick()
    {
        m_TryOnHaloView.SelectHaloItem(this);
    }

    public void OnClickTryOffBtn()
    {
        m_TryOnHaloView.OnTryOffCloth(ItemStaticData);
    }

    /// <summary>
    /// 点击制作，打开制作界面
    /// </summary>
    public void OnClickBuild()
    {
        m_TryOnHaloView.OpenBuildBox(m_Conf);
    }
}
