/*
 * Represents one announcement tab. InitItem stores the activity status and its owning
 * ActivityAnnouncement, then shows the sprite whose name equals the status's BigIcon, or hides the
 * image when none matches. It shows the m_Tishi marker when the activity data reports claimable
 * rewards for this activity. It yields once so the owner can spread tab setup over frames. OnClick
 * passes the stored activity id to the owner's OnAnnouncementClickAction.
 */
using System.Collections;
using Protocols;
using UnityEngine;
using UnityEngine.UI;

public class ActivityAnnouncementItem : MonoBehaviour
{
    [SerializeField]
    private Image m_Image;
    [SerializeField]
    private Sprite[] m_Sprites;
    [SerializeField]
    private GameObject m_Tishi;

    private PlayerActivityStatus m_ActivityInfo;
    private ActivityAnnouncement m_Announcement;

    public IEnumerator InitItem(PlayerActivityStatus activityInfo, ActivityAnnouncement announcement)
    {
        m_ActivityInfo = activityInfo;
        m_Announcement = announcement;
        var sprite = GetSpriteByName(activityInfo.BigIcon);
        if (sprite != null)
        {
            m_Image.sprite = sprite;
            m_Image.gameObject.SetActive(true);
        }
        else
        {
            m_Image.gameObject.SetActive(false);
        }

        m_Tishi.gameObject.SetActive(ActivityLogic.Instance.GetActivityData().HasAvailableRewardsOfActivity(m_ActivityInfo.activityId));
        yield return null;
    }

    public void OnClick()
    {
        m_Announcement.OnAnnouncementClickAction(m_ActivityInfo.activityId);
    }

    public void SetViewVisible(bool flag)
    {
        gameObject.SetActive(flag);
    }

    private Sprite GetSpriteByName(string spriteName)
    {
        if (m_Sprites != null)
        {
            // Linear search where the first name match wins; a null array or no match returns
            // null.
            for (int i = 0; i < m_Sprites.Length; i++)
            {
                if (spriteName == m_Sprites[i].name)
                {
                    return m_Sprites[i];
                }
            }
        }

        return null;
    }
}
