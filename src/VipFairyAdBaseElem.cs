/*
 * Shows one VIP advertisement tile from a config string of the form "Type" or "Type,number". The
 * enum name picks main and text sprites by its index and, for two types, the weekly remaining
 * count. Clicking passes the stored description to OnClickAction.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Declaration order matters, because each value's integer indexes m_MainSprites and m_TextSprites.
/// </summary>
public enum EVipFairyAdType
{
    VipSelectSkillBtn,          //快捷栏第一个技能
    VipFashionCollectBtn,       //一键收集按钮
    VipGotoMagicamulet,         //熔炼之前跳转至原力之源界面
    VipGodBless,                //神力暴击
    VipSweepFashionBtn,         //一键扫荡按钮
    VipGemUpgradeQuickBtn,      //一键升级按钮
    OpenGemBtn,                 //一键开孔按钮
    VipElfSecretaryDiscountLimit,//升级精灵秘书是增加一次降价次数累加
    VipActivityMonthShoppingMall,//外观仓库
}

public class VipFairyAdBaseElem : MonoBehaviour {

    [SerializeField]
    private Image m_MainImg;
    [SerializeField]
    private Image m_TextImg;
    [SerializeField]
    private Text m_Text;
    [SerializeField]
    private List<Sprite> m_MainSprites;
    [SerializeField]
    private List<Sprite> m_TextSprites;
    [SerializeField]
    private Text m_LeftTimeText;
    private string m_Desc;

    public Action<string> OnClickAction { get; set; }

    /// <summary>
    /// "VipGodBless" refreshes directly. In "VipGodBless,3", the 3 must parse as a float but is
    /// then ignored. With more than two parts, or a non-numeric second part, the description is
    /// stored and the text hidden, but the images are not refreshed. Enum.Parse throws on an
    /// unknown name.
    /// </summary>
    public void RefreshUI(string str, string desc)
    {
        m_Desc = desc;

        string[] strs = str.Split(new char[] { ',' });
        m_Text.gameObject.SetActive(false);
        if (strs.Length == 1)
        {
            RefreshUI((EVipFairyAdType)Enum.Parse(typeof(EVipFairyAdType), strs[0]));
        }
        else if (strs.Length == 2)
        {
            float num;
            if (float.TryParse(strs[1], out num))
            {
                RefreshUI((EVipFairyAdType)Enum.Parse(typeof(EVipFairyAdType), strs[0]), num);
            }
        }
    }

    public void OnClick()
    {
        if(OnClickAction != null)
        {
            OnClickAction(m_Desc);
        }
    }

    private void RefreshUI(EVipFairyAdType type, float num)
    {
        RefreshUI(type);
    }

    private void RefreshUI(EVipFairyAdType type)
    {
        int index = (int)type;
        // An out-of-range index falls back to the last index both lists share. For example, 5 main
        // sprites and 4 text sprites give index 3.
        if (index < 0 || index >= m_MainSprites.Count || index >= m_TextSprites.Count)
        {
            GlobalFunc.LogError("EVipFairyAdType.index is out of range.");
            index = Mathf.Min(m_MainSprites.Count, m_TextSprites.Count) - 1;
        }
        m_MainImg.sprite = m_MainSprites[index];
        m_MainImg.SetNativeSize();
        m_TextImg.sprite = m_TextSprites[index];
        m_TextImg.SetNativeSize();

        // Only these two types show a weekly remaining count from VipLogic; every other type
        // clears the label.
        switch (type)
        {
            case EVipFairyAdType.VipGodBless:
                m_LeftTimeText.text = "本周剩余<color=yellow>" + VipLogic.Instance.left_chest_crit_times + "</color>次";
                break;
            case EVipFairyAdType.VipElfSecretaryDiscountLimit:
                m_LeftTimeText.text = "本周剩余<color=yellow>" + VipLogic.Instance.m_left_add_discount_times + "</color>次";
                break;

            default:
                m_LeftTimeText.text = string.Empty;
                break;
        }
    }
    
}
