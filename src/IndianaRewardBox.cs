/*
 * A reward box for the lucky-treasure activity that adds looping animations and an effect switch
 * to the shared puzzle reward box. When the box is closed, it shows the next batch from the
 * activity's pending reward list, or hides itself once that list is empty.
 */
using UnityEngine;

public class IndianaRewardBox : PuzzleRewardBox
{
    [SerializeField] private GameObject m_WingLeftObj;
    [SerializeField] private GameObject m_WingRightObj;
    [SerializeField] private GameObject m_LightObj;
    [SerializeField] private GameObject m_TitleObj;
    [SerializeField] private GameObject m_EffectObj;

    void Start()
    {
        // Wings and title ping-pong every 1.5 seconds; the two wings use mirrored y and z angles.
        TweenRotation.Tween(m_WingLeftObj, new Vector3(-20f, -10f, -5f), true, EaseType.Linear, LoopType.Pingpong, 1.5f, null);
        TweenRotation.Tween(m_WingRightObj, new Vector3(-20f, 10f, 5f), true, EaseType.Linear, LoopType.Pingpong, 1.5f, null);
        TweenPosition.Tween(m_TitleObj, new Vector3(0f, 130f, 0f), true, EaseType.Linear, LoopType.Pingpong, 1.5f, null);
    }

    private void Update()
    {

    }

    public void OnClose()
    {
        if(ActivityLogic.Instance.m_LuckTreasureRewardList.Count > 0)
        {
            // Shows the pending list again instead of closing, so one close per batch is needed
            // until the list is empty.
            ShowBox(ActivityLogic.Instance.m_LuckTreasureRewardList);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    public void SetEffect(bool flag)
    {
        m_EffectObj.SetActive(flag);
    }
}
