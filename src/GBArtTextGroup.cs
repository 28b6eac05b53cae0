/*
 * Displays a non-negative integer as a row of digit sprites, using each digit as an index into
 * m_Sprites. Init counts the digits with GetCount and fills slots from the most significant digit.
 * It reuses Images already in m_ImageList and instantiates the template under this transform only
 * when more slots are needed. Slots beyond the current digit count are hidden rather than
 * destroyed, so the pool only grows.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 美工字对应的数字是 0 ~ 9
/// </summary>
public class GBArtTextGroup : MonoBehaviour
{
    /// <summary>
    /// 美工字数组
    /// 下标即对应的数字
    /// </summary>
    [SerializeField]
    Sprite[] m_Sprites;

    [SerializeField]
    GameObject m_TempolatePreb;

    /// <summary>
    /// Digit Images in left-to-right order; reused across Init calls and never removed.
    /// </summary>
    List<Image> m_ImageList = new List<Image>();

    public void Init(int quantity)
    {
        // 计算需要总共需要几个数字
        int digitCount = GetCount(quantity);

        for (int i = 0; i < digitCount; i++)
        {
            Image image;
            // Existing slots are reused first; a new slot is created only when this number has
            // more digits than any earlier call.
            if (i < m_ImageList.Count)
            {
                image = m_ImageList[i];
            }
            else
            {
                GameObject go = Instantiate(m_TempolatePreb);
                go.transform.SetParent(transform);

                if (go.GetComponent<RectTransform>() != null)
                {
                    GlobalFunc.InitialRectTransform(go.GetComponent<RectTransform>());
                }

                image = go.GetComponent<Image>();
                m_ImageList.Add(image);
            }
            // 获取当前格子应该拥有的数字
            int number = (quantity / (int)Math.Pow(10, digitCount - 1 - i)) % 10;
            // Digit i counts from the left: for 305, digitCount is 3, so i=0 gives 305/100%10=3,
            // i=1 gives 305/10%10=0 and i=2 gives 305/1%10=5.
            image.sprite = m_Sprites[number];
            image.gameObject.SetActive(true);
        }

        // 多余格子隐藏
        if (digitCount < m_ImageList.Count)
        {
            // Hidden slots stay in the list and are re-enabled by a later call that needs them.
            for(int i = digitCount; i < m_ImageList.Count; ++i)
            {
                m_ImageList[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 计算美工字数字的格子长度（幅度）
    /// </summary>
    /// <returns></returns>
    int GetCount(int data)
    {
        // Starts at 1 so that 0 still gets one digit. Each division that leaves a nonzero quotient
        // adds one: 305 → 30 → 3 → 0 gives 3.
        int count = 1;
        while ((data = data / 10) != 0)
        {
            count++;
        }
        return count;
    }
}
