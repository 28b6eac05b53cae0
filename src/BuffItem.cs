using Protocols;
using StaticData;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One of the player's buffs in the role brief panel: its icon, from the atlas its static data
/// names, and a click that shows the buff tip.
/// </summary>
public class BuffItem : MonoBehaviour
{
    [SerializeField]
    private Image m_Icon;
    [SerializeField]
    private Button m_Button;

    private BuffData m_BuffData;
    private AtlasLoader m_AtlasLoader;
    private string m_IconName;

    public BuffData BuffData
    {
        get { return m_BuffData; }
        set
        {
            m_BuffData = value;
            // The brief panel lists only buffs whose static data has a Path and an Icon.
            BuffStaticData data = StaticDataVisitor.Instance.GetDataById<BuffStaticData>(m_BuffData.Id);
            if (m_AtlasLoader != null)
            {
                m_AtlasLoader.ReleaseAtlas();
            }
            m_AtlasLoader = AtlasLoader.LoadAtlas(data.Path);
            m_IconName = data.Icon;
        }
    }

    /// <summary>
    /// Sets the icon once the atlas has loaded.
    /// </summary>
    private void Update()
    {
        if (m_IconName != null && m_AtlasLoader.AssetReady)
        {
            m_Icon.sprite = m_AtlasLoader.GetSprite(m_IconName.ToLower());
            m_IconName = null;
        }
    }

    public void OnClickItem()
    {
        CommonUI.Instance.BuffTips.BuffData = m_BuffData;
        CommonUI.Instance.BuffTips.ShowUI(null, null, true);
    }
}
