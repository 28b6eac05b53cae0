using System.Collections.Generic;
using Protocols;
using UnityEngine;

/// <summary>
/// The guild battle's battle view (the battle phase): it asks for the main view and shows the own
/// guild's challenge info and one row per challenge record; a stage's challenge opens the confirm
/// view (OnClickChallengeBtn).
/// </summary>
public class UI_GuildBattle : UIWindow
{
    [SerializeField]
    private GBChallengeInfo m_ChallengeInfo;

    [SerializeField]
    private RectTransform m_RecordList;

    [SerializeField]
    private GBChallengeConfirmView m_ConfirmView;

    private readonly List<GBBattleRecordItem> m_RecordItems = new List<GBBattleRecordItem>();

    protected override void OnDoEnable()
    {
        EventManager.AddL2UEventListener("L2U_GuildBattle_WarOpenMainUIRsp", OnHandleOpenMainUIRsp);
    }

    protected override void OnDoDisable()
    {
        EventManager.RemoveL2UEventListener("L2U_GuildBattle_WarOpenMainUIRsp", OnHandleOpenMainUIRsp);
    }

    protected override void ReadyToShow(object uiData)
    {
        CommonUI.Instance.NetWaitControl.StartWaiting(ProtoID.CMD_DANCEGROUP_WarOpenMainUIRsp);
        ClientNet.SendMessage(new DanceGroupWarOpenMainUIReq { opCode = 1 });
    }

    private void OnHandleOpenMainUIRsp()
    {
        DanceGroupWarOpenMainUIRsp mainUI = GuildBattleLogic.Instance.MainUI;
        m_ChallengeInfo.ShowView(mainUI.myGroup);

        for (int i = 0; i < mainUI.records.Count; i++)
        {
            if (i == m_RecordItems.Count)
            {
                m_RecordItems.Add(CommonUI.CreateChild<GBBattleRecordItem>(m_RecordList, "Record" + i));
            }
            m_RecordItems[i].InitItem(mainUI.records[i], null);
        }
        for (int i = mainUI.records.Count; i < m_RecordItems.Count; i++)
        {
            m_RecordItems[i].SetViewVisible(false);
        }
    }

    public void OnClickChallengeBtn(int stageId)
    {
        m_ConfirmView.ShowView(stageId);
    }
}
