/*
 * Shows one medal's name, description and icon in the medal list. Show fills the text and starts
 * an atlas load; Update then waits for the atlas, looks up the sprite once and shows or hides the
 * icon.
 */
using StaticData;
using System;
using UnityEngine;
using UnityEngine.UI;

public class MedalInfoItem : MonoBehaviour
{
    [SerializeField]
    private Image m_Icon;
    [SerializeField]
    private Text m_TextName;
    [SerializeField]
    private Text m_TextDesc;
    [SerializeField]
    private GameObject m_Line;

    private AtlasLoader m_AtlasLoader;
    private string m_IconName = string.Empty;
    /// <summary>
    /// False while a loaded atlas still has to be applied; Update sets it true after a single
    /// lookup.
    /// </summary>
    private bool IconSet = false;
    public void Show(MedalConf conf, bool isLast = false)
    {
        if (conf == null)
        {
            return;
        }

        m_TextName.text = conf.Name;
        m_TextDesc.text = conf.Desc;
        string iconPath = string.Empty;
        m_IconName = conf.Icon;
        iconPath = conf.IconPath;
        // Without a path and icon name no atlas is loaded, and an earlier medal's icon is hidden.
        if (!string.IsNullOrEmpty(iconPath) && !string.IsNullOrEmpty(m_IconName))
        {
            m_AtlasLoader = AtlasLoader.LoadAtlas(iconPath);
            IconSet = false;
        }
        else
        {
            m_AtlasLoader = null;
            m_Icon.gameObject.SetActive(false);
        }
        
        // The separator line is hidden under the last row only.
        if(isLast)
        {
            m_Line.SetActive(false);
        }
        else
        {
            m_Line.SetActive(true);
        }
    }

    private void Update() 
    {
        if(!IconSet && m_AtlasLoader != null && m_AtlasLoader.AssetReady)
        {
            // Sprite names are looked up in lower case.
            string iconName = m_IconName.ToLower();
            var icon = m_AtlasLoader.GetSprite(iconName);
            if(icon != null)
            {
                m_Icon.sprite = icon;
                m_Icon.gameObject.SetActive(true);
            }         
            else
            {
                m_Icon.gameObject.SetActive(false);
            }
            IconSet = true;
        }    
    }
}
