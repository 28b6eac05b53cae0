/*
 * Pools bubble GameObjects made from one prefab. m_TipsObjList records every object the pool has
 * created, and m_FreeObjList holds the inactive ones ready to hand out. GetOne adds one object
 * when none is free and returns the oldest free object, activated. FreeOne clears the object's
 * text, hides it, moves it back to the start position and returns it to the free list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BubbleTipsPool
{
    private readonly List<GameObject> m_FreeObjList;
    private readonly Vector3 m_InitPos;
    private readonly GameObject m_ItemPreb;
    private readonly Transform m_ParentTran;
    private readonly List<GameObject> m_TipsObjList;

    public BubbleTipsPool(GameObject itemPreb, Vector3 initPos, Transform parentTran, int initCount)
    {
        m_TipsObjList = new List<GameObject>();
        m_FreeObjList = new List<GameObject>();

        m_ItemPreb = itemPreb;
        m_ParentTran = parentTran;
        m_InitPos = initPos;
        InitItem(initCount);
    }

    /// <summary>
    /// 状态改为enable，即取出一个
    /// </summary>
    public GameObject GetOne()
    {
        if (m_FreeObjList.Count == 0)
        {
            // The pool grows by one on demand with no upper limit.
            InitItem(1);
        }

        var tipObj = m_FreeObjList[0];
        m_FreeObjList.RemoveAt(0);

        tipObj.SetActive(true);
        return tipObj;
    }

    /// <summary>
    /// 状态改为Free，即放回到池中
    /// </summary>
    public void FreeOne(GameObject obj)
    {
        // Objects the pool did not create are ignored.
        if (m_TipsObjList.Contains(obj))
        {
            var text = obj.GetComponentInChildren<Text>();
            if (text != null)
            {
                text.text = string.Empty;
                obj.SetActive(false);
                obj.transform.localPosition = m_InitPos;
                m_FreeObjList.Add(obj);
            }
            else
            {
                // An object with no Text child is removed from the pool and destroyed instead of
                // being reused.
                m_TipsObjList.Remove(obj);
                UnityEngine.Object.Destroy(obj);
            }
        }
    }

    private void InitItem(int count)
    {
        // A negative count creates nothing, and zero also creates nothing because the loop does
        // not run.
        if (count < 0)
        {
            return;
        }

        for (int i = 0; i < count; i++)
        {
            GameObject tipObj = GameObject.Instantiate(m_ItemPreb);
            tipObj.transform.SetParent(m_ParentTran);
            // Local position and scale are set after parenting so each object starts at the start
            // point with unit scale.
            tipObj.transform.localPosition = m_InitPos;
            tipObj.transform.localScale = Vector3.one;
            tipObj.SetActive(false);

            m_TipsObjList.Add(tipObj);
            // The warning is logged on every creation once the total passes 100, not just once.
            if (m_TipsObjList.Count > 100)
            {
                Debug.LogWarning("BubbleTipsPool capacity is above 100 !");
            }

            m_FreeObjList.Add(tipObj);
        }
    }
}
