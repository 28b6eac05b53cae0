/*
 * Shows a popup of medal rows, reusing the child objects under m_ItemParent and adding rows from
 * the prefab when there are more medals than children. A click on the background closes it.
 */
using StaticData;
using UnityEngine;

public class MedalInfoView : MonoBehaviour
{
    [SerializeField]
    private GameObject m_MedalInfoItemPrefab;
    [SerializeField]
    private Transform m_ItemParent;

    public void ShowItems(MedalConf[] datas)
    {
        // The last array entry counts as highest; the row whose data is that same reference gets
        // no separator line.
        MedalConf highestMedalConf = datas[datas.Length - 1];
        int childCount = m_ItemParent.childCount;
        int i;
        // Every child is hidden first, so children beyond the new data stay hidden.
        for (i = 0; i < childCount; i++)
        {
            m_ItemParent.GetChild(i).gameObject.SetActive(false);
        }

        GameObject obj;
        var datasLength = datas.Length;
        // Example: 3 children and 5 medals fill the 3 children and create 2 more; 5 children and 3
        // medals leave 2 hidden.
        if (datasLength <= childCount)
        {
            for (i = 0; i < datasLength; i++)
            {
                obj = m_ItemParent.GetChild(i).gameObject;
                obj.SetActive(true);
                obj.GetComponent<MedalInfoItem>().Show(datas[i], datas[i] == highestMedalConf);
            }
        }
        else
        {
            for (i = 0; i < childCount; i++)
            {
                obj = m_ItemParent.GetChild(i).gameObject;
                obj.SetActive(true);
                obj.GetComponent<MedalInfoItem>().Show(datas[i], datas[i] == highestMedalConf);
            }
            for (i = childCount; i < datasLength; i++)
            {
                obj = GameObject.Instantiate(m_MedalInfoItemPrefab);
                obj.transform.SetParent(m_ItemParent);
                obj.transform.localScale = Vector3.one;
                obj.transform.localPosition = Vector3.zero;
                obj.GetComponent<MedalInfoItem>().Show(datas[i], datas[i] == highestMedalConf);
            }
        }

        gameObject.SetActive(true);
    }

    public void OnClickBackgroud()
    {
        gameObject.SetActive(false);
    }
}
