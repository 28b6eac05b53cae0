/*
 * Base of an auction lot's screen. ShowView stores the config, fills in the highest price, and
 * then calls the virtual DoShowView hook. Unity's OnEnable and OnDisable forward to the virtual
 * OnDoEnable and OnDoDisable, so subclasses add their behaviour through those hooks.
 */
using Protocols;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Base of an auction lot's screen: the lot's config and activity state, the prices and places
/// shown, and the winners.
/// </summary>
public class AuctionViewBase : MonoBehaviour
{
    [SerializeField]
    protected Text m_HasPayPrice;
    [SerializeField]
    protected Text m_WinnersNumber;
    [SerializeField]
    protected Text m_HighestPrice;
    [SerializeField]
    protected AuctionWinnerGroup m_WinnerInforGroup;

    public StaticData.AuctionConf Config { get; private set; }

    /// <summary>
    /// Read fresh from ActivityData on each access, and a missing status reads as CLOSED, matching
    /// ActivityLogic.IsActivityClose.
    /// </summary>
    public ACTIVITY_STATUS_TYPE StatusType
    {
        get
        {
            PlayerActivityStatus status = ActivityLogic.Instance.GetActivityData().GetActivityStatusById(Config.ActivityId);
            return status == null ? ACTIVITY_STATUS_TYPE.CLOSED : status.activityStatus;
        }
    }

    public void ShowView(StaticData.AuctionConf conf)
    {
        // Config is set first because SetConfigState and the subclass's DoShowView both read it.
        Config = conf;
        SetConfigState();
        DoShowView();
    }

    protected void SetConfigState()
    {
        m_HighestPrice.text = Config.MaxPrice.ToString();
    }

    protected virtual void DoShowView()
    {
    }

    protected virtual void OnDoEnable()
    {
    }

    protected virtual void OnDoDisable()
    {
    }

    protected virtual void DoCheckButtonState(ACTIVITY_STATUS_TYPE type)
    {
    }

    private void OnEnable()
    {
        OnDoEnable();
    }

    private void OnDisable()
    {
        OnDoDisable();
    }
}
