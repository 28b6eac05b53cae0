/*
 * Base for activity detail pages, holding the activity id and no-op virtual hooks; m_HasInitUI
 * lets subclasses run InitUI setup only once. MallRecommendCache is a plain data holder.
 */
using Protocols;
using StaticData;
using UnityEngine;

public class ActivityDetailBase : MonoBehaviour
{
    protected bool m_HasInitUI;
    protected int m_ActivityId;

    public virtual void InitUI()
    {

    }

    public virtual void SetActivityId(int id)
    {
        m_ActivityId = id;
    }

    public virtual void ClearCache()
    {
        
    }

    // The kind of activity this page shows; set by the prefab.
    public ACTIVITY_TYPE ActivityType;

    public void SetViewVisible(bool flag)
    {
        gameObject.SetActive(flag);
    }
}

public class MallRecommendCache
{
    public int section;
    public ESex sex;
    public int count;
}
