using Protocols;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One on/off switch of the player's settings.
/// </summary>
public class SettingsSwitchItem : MonoBehaviour
{
    public EPlayerSettingType SettingType;

    [SerializeField]
    private Toggle m_Toggle;

    /// <summary>
    /// Shows the setting's stored value.
    /// </summary>
    public void RefreshItem()
    {
        m_Toggle.isOn = PlayerSettingsLogic.Instance.GetPlayerSettingsData().GetPlayerSettingsByType(SettingType);
    }

    /// <summary>
    /// The toggle's change: a value other than the stored one asks the server for it; the reply refreshes the item.
    /// </summary>
    public void OnSwitch(bool isOn)
    {
        if (isOn != PlayerSettingsLogic.Instance.GetPlayerSettingsData().GetPlayerSettingsByType(SettingType))
            PlayerSettingsLogic.Instance.SendPlayerSettingReq(SettingType, isOn);
    }
}
