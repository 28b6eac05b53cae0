using System.Collections.Generic;
using Protocols;
using StaticData;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The achievement window's medal panel: its info view lists the owned medals of the panel's type
/// (5 is every type); a row's button wears that row's medal, and a worn medal's button is off.
/// </summary>
public class MedalPanel : MonoBehaviour
{
    [SerializeField]
    private MedalInfoView m_InfoView;
    [SerializeField]
    private int m_Type;

    private List<MedalConf> m_Medals = new List<MedalConf>();

    void OnEnable()
    {
        NetMsgDispatcher.AttachUIMsgProcessor((ushort)ProtoID.CMD_PLAYER_UPDATE_MEDAL_RSP, OnHandleUpdateMedalRsp);
        Refresh();
    }

    void OnDisable()
    {
        NetMsgDispatcher.DetachUIMsgProcessor((ushort)ProtoID.CMD_PLAYER_UPDATE_MEDAL_RSP, OnHandleUpdateMedalRsp);
    }

    /// <summary>
    /// Row i of the info view shows medal i.
    /// </summary>
    public void OnClickMedal(Button row)
    {
        PlayerUpdateMedalReq req = new PlayerUpdateMedalReq();
        req.medal_id = m_Medals[row.transform.GetSiblingIndex()].Id;
        ClientNet.SendMessage(req);
    }

    // The worn medals (attribute Medal) come before the reply.
    void OnHandleUpdateMedalRsp(Protocol netMsg)
    {
        Refresh();
    }

    private void Refresh()
    {
        m_Medals = AchievementLogic.Instance.GetMedalsByType(m_Type);
        // An owned medal that has no MedalConf row is kept as null and not listed.
        m_Medals.RemoveAll(conf => conf == null);
        // ShowItems needs a medal to show.
        if (m_Medals.Count == 0)
        {
            m_InfoView.gameObject.SetActive(false);
            return;
        }
        m_InfoView.ShowItems(m_Medals.ToArray());
        List<int> worn = AchievementLogic.Instance.GetHeadMedalIDs();
        MedalInfoItem[] rows = m_InfoView.GetComponentsInChildren<MedalInfoItem>();
        for (int i = 0; i < rows.Length; i++)
        {
            rows[i].GetComponent<Button>().interactable = !worn.Contains(m_Medals[i].Id);
        }
    }
}
