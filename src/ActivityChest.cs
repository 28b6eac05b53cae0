/*
 * Lists the chest targets of a discount gift package activity. InitUI sends an open request and
 * starts a network wait for the package state notification. The reply reaches
 * OnHandleGiftPackageNtf through the listener held while enabled, which fills one element view per
 * target.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

using Protocols;

public class ActivityChest : ActivityDetailBase
{
    [SerializeField]
    private GameObject m_LayOutGroup;

    [SerializeField]
    private GameObject m_ChestElemPre;
    [SerializeField]
    private Text m_ActivityDescription;
    [SerializeField]
    private ActivityContent m_ActivityContent;
    [SerializeField]
    private Text m_ActivityTime;

    private List<ActivityChestElem> m_ChestElemList = new List<ActivityChestElem>();

    public override void InitUI()
    {
        StaticData.ActivityStaticData staticData =
            ActivityLogic.Instance.GetActivityData().GetActivityStaticDataById(m_ActivityId);
        if (m_HasInitUI == false)
        {
            m_HasInitUI = true;
            m_ActivityDescription.text = staticData.Description;
            m_ActivityTime.text = staticData.BeginTime + " - " + staticData.EndTime;
        }

        // The request is sent on every InitUI, and the wait is tied to the state notification that
        // the enabled listener handles.
        PlayerActivityDiscountGiftPackageOpenUIReq req = new PlayerActivityDiscountGiftPackageOpenUIReq();
        req.activityId = ActivityLogic.Instance.GetActivityData().GetActivityIdByType(ActivityType);
        ClientNet.SendMessage(req);
        CommonUI.Instance.NetWaitControl.StartWaiting(ProtoID.CMD_PLAYER_ACTIVITY_DiscountGiftPackage_State_Ntf);
    }
    void OnEnable()
    {
        EventManager.AddL2UEventListener<PlayerActivityDiscountGiftPackageStateNtf>("L2U_PlayerActivityDiscountGiftPackageStateNtf", OnHandleGiftPackageNtf);
    }

    void OnDisable()
    {
        EventManager.RemoveL2UEventListener<PlayerActivityDiscountGiftPackageStateNtf>("L2U_PlayerActivityDiscountGiftPackageStateNtf", OnHandleGiftPackageNtf);
    }

    void OnHandleGiftPackageNtf(PlayerActivityDiscountGiftPackageStateNtf ntf)
    {
        if (ntf != null && ntf.targets != null)
        {
            // Element views are reused by index, and new ones are made from the prefab only when
            // targets outnumber the existing views. Views beyond the target count are left as they
            // were.
            for (int i = 0; i < ntf.targets.Count; ++i)
            {
                ActivityChestElem elem;
                if (i < m_ChestElemList.Count)
                {
                    elem = m_ChestElemList[i];
                }
                else
                {
                    GameObject newContent = Instantiate(m_ChestElemPre);
                    newContent.transform.SetParent(m_LayOutGroup.transform);
                    GlobalFunc.InitialRectTransform(newContent.GetComponent<RectTransform>());
                    elem = newContent.GetComponent<ActivityChestElem>();
                    m_ChestElemList.Add(elem);
                    // The activity content and activity id are given to an element only when it is
                    // created.
                    elem.SetNeedFactor(m_ActivityContent,
                            ActivityLogic.Instance.GetActivityData().GetActivityIdByType(ActivityType));
                }

                elem.Refresh(ntf.targets[i]);
            }
        }
    }
}
