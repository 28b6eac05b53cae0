/*
 * ShowRewardView looks up the camp's status and sets the reward buttons from its states; when no
 * status is found, the buttons keep whatever they last showed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Reward tab of the story window: one button per camp reward, clickable while claimable (1).
/// </summary>
public class CampRewardView : MonoBehaviour
{
    [SerializeField] private Button[] m_RewardBtns;

    public void ShowRewardView(int dramaId, int campId)
    {
        var campData = DramaLogic.Instance.GetCampStatusByCampId(campId);
        if (campData != null)
        {
            RefreshBtnStatus(campData.RewardStates);
        }
        gameObject.SetActive(true);
    }

    public void HideRewardView()
    {
        gameObject.SetActive(false);
    }

    public void RefreshBtnStatus(List<int> rewardStates)
    {
        for (int i = 0; i < m_RewardBtns.Length; i++)
        {
            // Button i needs a state at index i equal to 1, so with states [1, 0] and three
            // buttons only the first is clickable.
            m_RewardBtns[i].interactable = i < rewardStates.Count && rewardStates[i] == 1;
        }
    }
}
