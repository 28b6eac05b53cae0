using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The world hub, shown after login: the main player's name and level, and a button for each
/// window that a player opens from the world.
/// </summary>
public class UI_World : UIWindow
{
    private Text m_RoleInfo;

    protected override void PrepareToShow(object uiData)
    {
        if (m_RoleInfo == null)
        {
            m_RoleInfo = CommonUI.CreateChild<Text>(transform, "RoleInfo");
        }
    }

    protected override void ReadyToShow(object uiData)
    {
        PlayerAttrData attr = GamePlayer.MainPlayer.PlayerAttr.AttrData;
        m_RoleInfo.text = attr.Name + " Lv." + attr.Level;
    }
}
