/*
 * Shows the in-scene settings switches and keeps them in step with setting responses and
 * notifications from the logic layer. Listeners are added in OnEnable and removed in OnDisable.
 * The m_IsEventsRegistered guard keeps them from being added twice, and ShowView refreshes every
 * switch before the object becomes active.
 */
using Protocols;
using UnityEngine;

/// <summary>
/// 场景内游戏设置界面
/// </summary>
public class SceneSettingsView : MonoBehaviour
{
    [SerializeField]
    SettingsSwitchItem[] m_ItemList;

    private bool m_IsEventsRegistered = false;

    /// <summary>
    /// 显示界面
    /// </summary>
    public void ShowView()
    {
        RefreshSwitches();

        gameObject.SetActive(true);
    }

    /// <summary>
    /// 关闭界面
    /// </summary>
    public void OnCloseView()
    {
        gameObject.SetActive(false);
    }

    private void OnEnable()
    {
        if (!m_IsEventsRegistered)
        {
            EventManager.AddL2UEventListener<EPlayerSettingType>("L2U_PlayerSettings_PlayerSettingRsp", HandlePlayerSettingRsp);
            EventManager.AddL2UEventListener("L2U_PlayerSettings_PlayerSettingNtf", HandlePlayerSettingNtf);
            m_IsEventsRegistered = true;
        }
    }

    private void OnDisable()
    {
        if (m_IsEventsRegistered)
        {
            EventManager.RemoveL2UEventListener<EPlayerSettingType>("L2U_PlayerSettings_PlayerSettingRsp", HandlePlayerSettingRsp);
            EventManager.RemoveL2UEventListener("L2U_PlayerSettings_PlayerSettingNtf", HandlePlayerSettingNtf);
            m_IsEventsRegistered = false;
        }
    }

    /// <summary>
    /// 接收到服务器返回的玩家设置
    /// </summary>
    private void HandlePlayerSettingRsp(EPlayerSettingType settingType)
    {
        // Only the first item whose SettingType matches is refreshed. Later items with the same
        // type are left as they are.
        if (m_ItemList.Length > 0)
        {
            for (int i = 0; i < m_ItemList.Length; i++)
            {
                SettingsSwitchItem item = m_ItemList[i];
                if (item.SettingType == settingType)
                {
                    item.RefreshItem();
                    break;
                }
            }
        }
    }

    /// <summary>
    /// A notification is not tied to one setting type, so every switch is refreshed.
    /// </summary>
    private void HandlePlayerSettingNtf()
    {
        RefreshSwitches();
    }

    private void RefreshSwitches()
    {
        if (m_ItemList.Length > 0)
        {
            for (int i = 0; i < m_ItemList.Length; i++)
            {
                m_ItemList[i].RefreshItem();
            }
        }
    }
}
