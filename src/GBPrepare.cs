using Protocols;
using UnityEngine;

/// <summary>
/// 军团战准备: the prepare view of the guild battle box, with its reward box.
/// </summary>
public class GBPrepare : MonoBehaviour
{
    [SerializeField]
    private GameObject m_RewardBox;

    private GBBox m_Parent;

    public void SetParent(GBBox parent)
    {
        m_Parent = parent;
    }

    public void ShowView(DanceGroupWarPrepareUIStateNtf ntf)
    {
        gameObject.SetActive(true);
    }

    public void OpenRewardBox(DanceGroupWarOpenRewardUIRsp rsp)
    {
        m_RewardBox.SetActive(true);
    }

    /// <summary>
    /// No part of this view depends on the system switches.
    /// </summary>
    public void OnHandleSystemOnOff()
    {
    }
}
