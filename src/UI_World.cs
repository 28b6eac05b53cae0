using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The world hub, shown after login: the main player's name and level, and a button for each
/// window that a player opens from the world.
/// </summary>
public class UI_World : UIWindow
{
    private Text m_RoleInfo;
    private GBossBox m_GBossBox;

    protected override void PrepareToShow(object uiData)
    {
        if (m_RoleInfo == null)
        {
            m_RoleInfo = CommonUI.CreateChild<Text>(transform, "RoleInfo");
            m_GBossBox = CommonUI.CreateChild<GBossBox>(transform, "GBossBox");
            m_GBossBox.gameObject.SetActive(false);
            AddButton("GuildBoss", m_GBossBox.ShowView);
            AddButton("GuildBossStages", () => UIManager.ShowUISync(EWndID.UI_GuildBoss));
        }
    }

    private void AddButton(string name, UnityEngine.Events.UnityAction onClick)
    {
        Button btn = CommonUI.CreateChild<Button>(transform, name);
        btn.gameObject.AddComponent<Text>().text = name;
        btn.onClick.AddListener(onClick);
    }

    protected override void ReadyToShow(object uiData)
    {
        PlayerAttrData attr = GamePlayer.MainPlayer.PlayerAttr.AttrData;
        m_RoleInfo.text = attr.Name + " Lv." + attr.Level;
    }
}
