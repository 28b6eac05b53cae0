/*
 * Keeps the player's on/off switches keyed by EPlayerSettingType and makes each change take effect
 * right away. Both update paths, a single switch or a batch of raw byte pairs, store the value and
 * then call ApplyPlayerSetting for it. A type that was never stored reads as off. ClearData only
 * empties the store and undoes no effect that was already applied.
 */
using System.Collections.Generic;
using Protocols;

public class PlayerSettingsData
{
    private readonly Dictionary<EPlayerSettingType, bool> m_SettingsDict;

    public PlayerSettingsData()
    {
        m_SettingsDict = new Dictionary<EPlayerSettingType, bool>();
    }

    public bool GetPlayerSettingsByType(EPlayerSettingType switchType)
    {
        return m_SettingsDict.ContainsKey(switchType) && m_SettingsDict[switchType];
    }

    public void UpdatePlayerSettingsByType(EPlayerSettingType switchType, bool isOn)
    {
        if (m_SettingsDict.ContainsKey(switchType))
        {
            m_SettingsDict[switchType] = isOn;
        }
        else
        {
            m_SettingsDict.Add(switchType, isOn);
        }

        ApplyPlayerSetting(switchType, isOn);
    }

    /// <summary>
    /// A null map is ignored. Each key byte is cast to EPlayerSettingType without a range check,
    /// and any nonzero value byte means on: for example, value 2 stores true and value 0 stores
    /// false. Pairs are stored and applied one at a time, in enumeration order.
    /// </summary>
    public void UpdatePlayerSettings(Dictionary<byte, byte> dict)
    {
        if (dict == null) return;
        foreach (var pair in dict)
        {
            var settingType = (EPlayerSettingType) pair.Key;
            var isOn = pair.Value != 0;
            if (m_SettingsDict.ContainsKey(settingType))
            {
                m_SettingsDict[settingType] = isOn;
            }
            else
            {
                m_SettingsDict.Add(settingType, isOn);
            }

            ApplyPlayerSetting(settingType, isOn);
        }
    }

    public void ClearData()
    {
        m_SettingsDict.Clear();
    }

    /// <summary>
    /// 同步开关-立即生效
    /// </summary>
    private void ApplyPlayerSetting(EPlayerSettingType settingType, bool isOn)
    {
        // Only some types act at once. GameSound, CloseScene, DancePerspective, AutoReady and
        // MusicVideo are stored but do nothing here, and a type not listed does nothing either.
        switch (settingType)
        {
            case EPlayerSettingType.BackgroundMusic:
                BgMusicManager.Instance.EnableBgMusic = isOn;
                break;
            case EPlayerSettingType.ClothSpecialEffects:
                // With no current scene the camera mask is left alone, though the value is still
                // stored.
                if (MSceneBehaviour.Current != null)
                {
                    MSceneBehaviour.Current.ChangeCameraMask(new EGameLayer[] {EGameLayer.Player_Effect}, isOn);
                }
                break;
            case EPlayerSettingType.StrangerInvite:
                //若设置为不允许陌生人邀请, 则隐藏当前被邀请窗口
                if (!isOn)
                {
                    // Turning the switch back on reopens nothing.
                    CommonUI.Instance.BeInvitedSceneView.HideAll();
                }
                break;
            case EPlayerSettingType.ApplyForCouple:
                //若设置为不允许收到情侣请求, 则隐藏当前为被请求表情窗口。也隐藏请求表情窗口，避免出现当前是“收到请求窗口”或者“发请求的window”
                if (!isOn)
                {
                    CommonUI.Instance.ExpressLoveControl.HideAll();
                }
                break;
            case EPlayerSettingType.GameSound:
                break;
            case EPlayerSettingType.CloseScene:
                break;
            case EPlayerSettingType.DancePerspective:
                break;
            case EPlayerSettingType.AutoReady:
                break;
            case EPlayerSettingType.MusicVideo:
                break;
        }
    }
}
