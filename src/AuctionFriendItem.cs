using Protocols;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A friend in the auction's friend picker (or the friend being helped); a click picks him.
/// </summary>
public class AuctionFriendItem : MonoBehaviour
{
    [SerializeField]
    private Text m_Name;

    private AuctionFriendView m_View;

    public FriendInfo PlayerInfo { get; private set; }

    public void Attahch(AuctionFriendView view)
    {
        m_View = view;
    }

    public void InitItem(FriendInfo info)
    {
        PlayerInfo = info;
        m_Name.text = info.name;
    }

    public void SetViewVisible(bool visible)
    {
        gameObject.SetActive(visible);
    }

    public void OnClick()
    {
        m_View.SelectPlayer(PlayerInfo);
    }
}
