/*
 * Keeps the player's settings and music offset on the client, fed by server messages.
 * RegistLogicMsg must run before messages arrive so both handlers are attached. The notify
 * replaces all settings and the offset, while a response changes one setting; each handler then
 * broadcasts an L2U event for the UI. Instance creates the single object on first access.
 */
using Protocols;

/// <summary>
/// The player's settings.
/// </summary>
public class PlayerSettingsLogic : LogicModule
{
    private static PlayerSettingsLogic s_Instance = null;
    public static PlayerSettingsLogic Instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = new PlayerSettingsLogic();
            }
            return s_Instance;
        }
    }

    private readonly PlayerSettingsData m_PlayerSettingsData = new PlayerSettingsData();

    public PlayerSettingsData GetPlayerSettingsData()
    {
        return m_PlayerSettingsData;
    }

    /// <summary>
    /// The music offset in ms, as the server last sent it or as changed on this client.
    /// </summary>
    public int IntonationOffset { get; set; }

    public override void RegistLogicMsg()
    {
        AttachLogicMsgProcesser((ushort)ProtoID.CMD_PLAYER_SETTING_NTF, HandlePlayerSettingNtf);
        AttachLogicMsgProcesser((ushort)ProtoID.CMD_PLAYER_SETTING_RSP, HandlePlayerSettingRsp);
    }

    public void SendPlayerSettingReq(EPlayerSettingType settingType, bool isOn)
    {
        // The on/off flag goes out as a byte: 1 for on, 0 for off.
        ClientNet.SendMessage(new PlayerSettingReq { settingType = settingType, value = (byte)(isOn ? 1 : 0) });
    }

    public override void ClearLogicData()
    {
        m_PlayerSettingsData.ClearData();
        // The offset is reset along with the settings, so a new session starts from zero.
        IntonationOffset = 0;
    }

    private void HandlePlayerSettingNtf(Protocol protocol)
    {
        PlayerSettingNtf body = (PlayerSettingNtf)protocol.GetBody();
        m_PlayerSettingsData.UpdatePlayerSettings(body.settings);
        IntonationOffset = body.offsetValue;
        EventManager.BroadcastL2UEvent("L2U_PlayerSettings_PlayerSettingNtf");
    }

    private void HandlePlayerSettingRsp(Protocol protocol)
    {
        PlayerSettingRsp body = (PlayerSettingRsp)protocol.GetBody();
        // Any nonzero byte counts as on; the offset is left unchanged here.
        m_PlayerSettingsData.UpdatePlayerSettingsByType(body.settingType, body.value != 0);
        EventManager.BroadcastL2UEvent("L2U_PlayerSettings_PlayerSettingRsp", body.settingType);
    }
}
